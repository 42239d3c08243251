// Stand-in for the Panuon.UI control library, which no registry here serves.
// Only the controls that the program places are here, each the matching WPF control.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Panuon.UI
{
    /// <summary>
    /// A push button.
    /// </summary>
    public class PUButton : Button
    {
    }

    /// <summary>
    /// A radio button.
    /// </summary>
    public class PURadioButton : RadioButton
    {
    }

    /// <summary>
    /// A text box.
    /// </summary>
    public class PUTextBox : TextBox
    {
    }

    /// <summary>
    /// A drop-down list.
    /// </summary>
    public class PUComboBox : ComboBox
    {
    }
}
