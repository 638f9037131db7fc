/*
 * Converts between bit rate, symbol rate and bandwidth for a satellite link at a fixed 2 bits per
 * symbol (the "/ 2" and "* 2" terms). Fec indices 0 to 4 select code rates 1/2, 2/3, 3/4, 5/6 and
 * 7/8. The bit-rate and symbol-rate methods apply these code rates together with the 204/188
 * packet ratio. Bandwidth methods use seven roll-off factors, from 1.05 to 1.35 in steps of 0.05.
 * Parse errors in the rate methods show a warning and return 0. Parse errors in the bandwidth
 * methods propagate.
 */
using System;
using System.Windows.Forms;

namespace DVB_S2
{
    class ClassDVBS
    {
        /// <summary>
        /// Scales the bit rate by 204/188, multiplies by the inverse of the code rate and halves
        /// the result for 2 bits per symbol. Example: "38" with Fec 3 (5/6) gives 38 * 204 / 188 *
        /// 6 / 5 / 2 ≈ 24.74. An unmatched Fec returns 0.
        /// </summary>
        public double DRSR_DVBS(string Bitrate, int Fec)
        {
            double SymbolRate = 0.0;
            try
            {
                switch (Fec)
                {
                    case 0:
                        // For index 0 the factor 2.0 / 1.0 is the inverse of code rate 1/2.
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 * 2.0 / 1.0 / 2;
                        break;
                    case 1:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 * 3.0 / 2.0 / 2;
                        break;
                    case 2:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 * 4.0 / 3.0 / 2;
                        break;
                    case 3:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 * 6.0 / 5.0 / 2;
                        break;
                    case 4:
                        SymbolRate = double.Parse(Bitrate) * 204.0 / 188.0 * 8.0 / 7.0 / 2;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Digite valores válidos: [0 a 9], [,] ou [.]", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return SymbolRate;
        }

        /// <summary>
        /// Reverse of DRSR_DVBS: applies 188/204, then the code rate, then 2 bits per symbol.
        /// Example: "27.5" with Fec 2 (3/4) gives 27.5 * 188 / 204 * 3 / 4 * 2 ≈ 38.01.
        /// </summary>
        public double SRDR_DVBS(string SymbolRate, int Fec)
        {
            double Bitrate = 0.0;
            try
            {
                switch (Fec)
                {
                    case 0:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 1.0 / 2.0 * 2;
                        break;
                    case 1:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 2.0 / 3.0 * 2;
                        break;
                    case 2:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 3.0 / 4.0 * 2;
                        break;
                    case 3:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 5.0 / 6.0 * 2;
                        break;
                    case 4:
                        Bitrate = double.Parse(SymbolRate) * 188.0 / 204.0 * 7.0 / 8.0 * 2;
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
        /// Indices 0 to 6 map to factors 1.05 through 1.35. Example: "27.5" with index 6 gives
        /// 37.125. A non-numeric string throws to the caller.
        /// </summary>
        public double SRBW_DVBS(string SymbolRate, int RollOff)
        {
            double BandWidth = 0.0;
            switch (RollOff)
            {
                case 0:
                    BandWidth = double.Parse(SymbolRate) * 1.05;
                    break;
                case 1:
                    BandWidth = double.Parse(SymbolRate) * 1.10;
                    break;
                case 2:
                    BandWidth = double.Parse(SymbolRate) * 1.15;
                    break;
                case 3:
                    BandWidth = double.Parse(SymbolRate) * 1.20;
                    break;
                case 4:
                    BandWidth = double.Parse(SymbolRate) * 1.25;
                    break;
                case 5:
                    BandWidth = double.Parse(SymbolRate) * 1.30;
                    break;
                case 6:
                    BandWidth = double.Parse(SymbolRate) * 1.35;
                    break;
                // Same factor as case 6, so an index above 6 or a negative index behaves like
                // index 6.
                default:
                    BandWidth = double.Parse(SymbolRate) * 1.35;
                    break;
            }

            return BandWidth;

        }

        /// <summary>
        /// Divides by the same factors that SRBW_DVBS multiplies by, so the two methods round-trip.
        /// Example: "36" with index 4 gives 36 / 1.25 = 28.8. The default again matches index 6.
        /// </summary>
        public double BWSR_DVBS(string BandWidth, int RollOff)
        {
            double SymbolRate = 0.0;
            switch (RollOff)
            {
                case 0:
                    SymbolRate = double.Parse(BandWidth) / 1.05;
                    break;
                case 1:
                    SymbolRate = double.Parse(BandWidth) / 1.10;
                    break;
                case 2:
                    SymbolRate = double.Parse(BandWidth) / 1.15;
                    break;
                case 3:
                    SymbolRate = double.Parse(BandWidth) / 1.20;
                    break;
                case 4:
                    SymbolRate = double.Parse(BandWidth) / 1.25;
                    break;
                case 5:
                    SymbolRate = double.Parse(BandWidth) / 1.30;
                    break;
                case 6:
                    SymbolRate = double.Parse(BandWidth) / 1.35;
                    break;
                default:
                    SymbolRate = double.Parse(BandWidth) / 1.35;
                    break;
            }

            return SymbolRate;

        }
    }
}
