/*
 * Declares a COM class wrapper whose one method is forwarded to the underlying COM object rather
 * than run as managed code.
 */
namespace BpNT
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport makes construction create the COM object registered under this GUID, and
    /// ClassInterfaceType.None exposes it only through the listed interfaces.
    /// </summary>
    [ComImport, Guid("50FA36A7-BBBA-45EB-9EF4-5C4A894DA4A1"), ClassInterface(ClassInterfaceType.None)]
    public class AutoAppObjectClass : IAutoAppObject, AutoAppObject
    {
        /// <summary>
        /// The extern InternalCall member has no managed body; the runtime routes each call to the
        /// COM object as dispatch member 1.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern uint GetAppProcessId();
    }
}
