namespace VpDocMon
{
    /// <summary>
    /// The part of Common that SingleApplication reads (also in VPortCfg, which shares SingleApplication).
    /// </summary>
    static partial class Common
    {
        public static bool bShowTopMost = false;
    }
}
