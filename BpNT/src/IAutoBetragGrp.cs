using System.Runtime.InteropServices;

namespace BpNT
{
    /// <summary>
    /// An amount group's interface, implemented by AutoBetragGrpClass; get_Netto and set_Netto
    /// make up the indexed Netto property.
    /// </summary>
    public interface IAutoBetragGrp
    {
        [DispId(1)]
        void Clear();

        [DispId(6)]
        double get_Netto([In] int UmsStNr);

        [DispId(6)]
        void set_Netto([In] int UmsStNr, [In] double Value);

        [DispId(7)]
        double get_Steuer([In] int UmsStNr);

        [DispId(12)]
        void Save();

        [DispId(3)]
        void Add([In] double Faktor, [In, MarshalAs(UnmanagedType.Interface)] AutoBetragGrp BG);

        [DispId(13)]
        void RDGesBetrag([In] int aNKS);
    }

    public interface AutoBetragGrp : IAutoBetragGrp
    {
    }
}
