/*
 * Declares no members of its own; everything comes from ShareData.
 */
using WFanManager.Base;

namespace WFanManager.Model
{
    public class MainModel : ShareData
    {

    }
}
