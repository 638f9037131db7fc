/*
 * Converts between bit rate, symbol rate and bandwidth for a cable link, with modulation and
 * roll-off passed as integer list indices. Bit rate and symbol rate are related by the 204/188
 * packet ratio and by bits per symbol. Modulation indices 0 to 4 give 4 to 8 bits per symbol.
 * Bandwidth is the symbol rate times a roll-off factor. The two rate methods turn a parse error
 * into a message box and a 0 result.
 */
using System;
using System.Windows.Forms;

namespace DVB_S2
{
    class ClassDVBC
    {
        /// <summary>
        /// Parses the bit rate, scales it up by 204/188 and divides by bits per symbol (Mod + 4).
        /// Example: "38" with Mod 4 gives 38 * 204 / 188 / 8 ≈ 5.154. A Mod outside 0 to 4 returns
        /// 0 with no message.
        /// </summary>
        public double DRSR_DVBC(string Bitrate, int Mod)
        {
            // Starting at 0 means both a parse failure and an unmatched Mod return 0.
            double SymbolRate = 0.0;
            try
            {
                switch (Mod)
                {
                    case 0:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 / 4.0;
                        break;
                    case 1:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 / 5.0;
                        break;
                    case 2:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 / 6.0;
                        break;
                    case 3:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 / 7.0;
                        break;
                    case 4:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 / 8.0;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from double.Parse ends here, so the caller sees 0 after the
                // warning is closed.
                MessageBox.Show("Digite valores válidos: [0 a 9], [,] ou [.]", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return SymbolRate;
        }

        /// <summary>
        /// Reverse of DRSR_DVBC: multiplies by 188/204 and by bits per symbol (Mod + 4). Example:
        /// "6.875" with Mod 4 gives 6.875 * 188 / 204 * 8 ≈ 50.69.
        /// </summary>
        public double SRDR_DVBC(string SymbolRate, int Mod)
        {
            double Bitrate = 0.0;
            try
            {
                switch (Mod)
                {
                    case 0:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 4.0;
                        break;
                    case 1:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 5.0;
                        break;
                    case 2:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 6.0;
                        break;
                    case 3:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 7.0;
                        break;
                    case 4:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 8.0;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Digite valores válidos: [0 a 9], [,] ou [.]", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return Bitrate;

        }

        /// <summary>
        /// Roll-off index 0 uses 1.13, index 1 uses 1.15, and any other index uses 1.35. Example:
        /// "6.875" with index 0 gives about 7.77. There is no try block here, so a non-numeric
        /// string throws to the caller.
        /// </summary>
        public double SRBW_DVBC(string SymbolRate, int RollOff)
        {
            double BandWidth = 0.0;
            switch (RollOff)
            {
                case 0:
                    BandWidth = double.Parse(SymbolRate) * 1.13;
                    break;
                case 1:
                    BandWidth = double.Parse(SymbolRate) * 1.15;
                    break;
                default:
                    BandWidth = double.Parse(SymbolRate) * 1.35;
                    break;
            }

            return BandWidth;

        }

        /// <summary>
        /// Inverse of SRBW_DVBC: divides by 1.13 for index 0, 1.15 for index 1 and 1.35 for every other index.
        /// </summary>
        public double BWSR_DVBC(string BandWidth, int RollOff)
        {
            // A non-numeric string throws to the caller, the same as in SRBW_DVBC.
            double SymbolRate = 0.0;
            switch (RollOff)
            {
                case 0:
                    SymbolRate = double.Parse(BandWidth) / 1.13;
                    break;
                case 1:
                    SymbolRate = double.Parse(BandWidth) / 1.15;
                    break;
                default:
                    SymbolRate = double.Parse(BandWidth) / 1.35;
                    break;
            }

            return SymbolRate;

        }
    
    }
}
