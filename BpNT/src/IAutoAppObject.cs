namespace BpNT
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The application object's interface, implemented by AutoAppObjectClass.
    /// </summary>
    public interface IAutoAppObject
    {
        [DispId(1)]
        uint GetAppProcessId();
    }

    public interface AutoAppObject : IAutoAppObject
    {
    }
}
