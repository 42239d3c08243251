// Stand-in for LibreHardwareMonitorLib, which no registry here serves. Reading sensors takes a
// kernel driver and the PC's own chips, so this Computer finds no hardware: the program then shows
// no readings, as on a PC where the library finds none.
using System.Collections.Generic;

namespace LibreHardwareMonitor.Hardware
{
    public enum HardwareType
    {
        Motherboard,
        Cpu,
        Memory,
    }

    public enum SensorType
    {
        Voltage,
        Clock,
        Temperature,
        Load,
        Fan,
        Power,
    }

    public interface IVisitor
    {
        void VisitComputer(IComputer computer);

        void VisitHardware(IHardware hardware);

        void VisitSensor(ISensor sensor);

        void VisitParameter(IParameter parameter);
    }

    public interface IParameter
    {
    }

    public interface ISensor
    {
        string Name { get; }

        SensorType SensorType { get; }

        float? Value { get; }
    }

    public interface IHardware
    {
        string Name { get; }

        HardwareType HardwareType { get; }

        ISensor[] Sensors { get; }

        IHardware[] SubHardware { get; }

        void Update();

        void Accept(IVisitor visitor);
    }

    public interface IComputer
    {
        IList<IHardware> Hardware { get; }

        void Accept(IVisitor visitor);

        void Traverse(IVisitor visitor);
    }

    /// <summary>
    /// The PC's hardware, by the kinds that are enabled.
    /// </summary>
    public class Computer : IComputer
    {
        private readonly List<IHardware> hardware = new List<IHardware>();

        public IList<IHardware> Hardware
        {
            get { return hardware; }
        }

        public bool IsCpuEnabled { get; set; }

        public bool IsControllerEnabled { get; set; }

        public bool IsGpuEnabled { get; set; }

        public bool IsMemoryEnabled { get; set; }

        public bool IsMotherboardEnabled { get; set; }

        public bool IsPsuEnabled { get; set; }

        public void Open()
        {
        }

        public void Close()
        {
        }

        public void Accept(IVisitor visitor)
        {
            visitor.VisitComputer(this);
        }

        public void Traverse(IVisitor visitor)
        {
            foreach (IHardware item in hardware)
                item.Accept(visitor);
        }
    }
}
