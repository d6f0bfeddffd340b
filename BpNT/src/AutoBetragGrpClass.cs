/*
 * Wraps a registered COM class for .NET. The runtime creates the COM object registered under the
 * class GUID, and each extern InternalCall member forwards to that object through its interfaces,
 * so no logic here runs in managed code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach these members
    /// only through the implemented interfaces.
    /// </summary>
    [ComImport, Guid("7775F623-6A87-11D3-AE86-004005232B30")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AutoBetragGrpClass : IAutoBetragGrp, AutoBetragGrp
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Clear();

        /// <summary>
        /// get_Netto and set_Netto share DispId 6, so late-bound callers see them as a single
        /// indexed property keyed by UmsStNr.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(6)]
        public virtual extern double get_Netto([In] int UmsStNr);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(6)]
        public virtual extern void set_Netto([In] int UmsStNr, [In] double Value);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(7)]
        public virtual extern double get_Steuer([In] int UmsStNr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void Save();

        /// <summary>
        /// BG is marshalled as a COM interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Add([In] double Faktor, [In, MarshalAs(UnmanagedType.Interface)] AutoBetragGrp BG);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void RDGesBetrag([In] int aNKS);
    }
}
