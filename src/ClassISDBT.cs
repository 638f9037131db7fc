/*
 * Estimates bit rates for a segmented, layered terrestrial system. First a per-layer rate comes
 * from segment count, bits per carrier, code rate and guard interval. Then up to three layer rates
 * are added together. Finally a fixed amount and a mode-dependent amount are added to the sum.
 * Exceptions are caught and ignored, so each method returns whatever it has computed, starting
 * from 0.
 */
using System;

using System.Windows.Forms;

namespace DVB_S2
{
    class ClassISDBT
    {
        /// <summary>
        /// Modulation indices 0 to 2 give 2, 4 or 6 bits. An unmatched code-rate string leaves
        /// fecValue at 0, which makes the result 0. An unmatched guard-interval string leaves a
        /// factor of 1.
        /// </summary>
        public float bitratePorLayer(int segments, int bits_modulation, string fec, string guardInterval)
        {
            float bitrate = 0;
            float fecValue = 0;
            float guardIntervalValue = 0;
            float bits = 0;

            try
            {
                switch (bits_modulation)
                {
                    case 0:
                        bits = 2;
                        break;
                    case 1:
                        bits = 4;
                        break;
                    case 2:
                        bits = 6;
                        break;
                }

                switch (fec)
                {
                    case "1/2":
                        fecValue = 1.0f / 2.0f;
                        break;
                    case "2/3":
                        fecValue = 2.0f / 3.0f;
                        break;
                    case "3/4":
                        fecValue = 3.0f / 4.0f;
                        break;
                    case "5/6":
                        fecValue = 5.0f / 6.0f;
                        break;
                    case "7/8":
                        fecValue = 7.0f / 8.0f;
                        break;
                }

                switch (guardInterval)
                {
                    case "1/32":
                        guardIntervalValue = 1.0f / 32.0f;
                        break;
                    case "1/16":
                        guardIntervalValue = 1.0f / 16.0f;
                        break;
                    case "1/8":
                        guardIntervalValue = 1.0f / 8.0f;
                        break;
                    case "1/4":
                        guardIntervalValue = 1.0f / 4.0f;
                        break;
                }

                // Example: 13 segments, 6 bits, "3/4", "1/16" gives 13 * 96 * 6 * 0.75 * 6 * 188 /
                // (1512 * 1.0625 * 204) ≈ 19.33.
                bitrate = ((segments * 96 * bits * fecValue * 6 * 188) / (1512 * (1 + guardIntervalValue)*204));
            }
            catch (Exception ex)
            {
            }
            return bitrate;
        }

        /// <summary>
        /// Adds the three layer rates; a layer that is not in use contributes by passing 0.
        /// </summary>
        public float payloadBitrate(float bitrate1, float bitrate2, float bitrate3)
        {
            float payload = 0;
            try
            {
                payload = bitrate1 + bitrate2 + bitrate3;
            }
            catch (Exception ex)
            {
            }
            return payload;
        }

        /// <summary>
        /// Mode index 0 to 2 becomes exponent 1 to 3 of 2. An unmatched mode leaves exponent 0.
        /// </summary>
        public float compressedBTS(float payload, int mode, string guardInterval)
        {
            // Fixed amount added to every result, regardless of mode or guard interval.
            float bitOverall = 0.150f;
            float bbt = 0;
            float bitrateBBT= 0;
            float guardIntervalValue = 0;
            int modeValue = 0;

            switch (mode)
            {
                case 0:
                    modeValue = 1;
                    break;
                case 1:
                    modeValue = 2;
                    break;
                case 2:
                    modeValue = 3;
                    break;

            }
            
            switch (guardInterval)
            {
                case "1/32":
                    guardIntervalValue = 1.0f / 32.0f;
                    break;
                case "1/16":
                    guardIntervalValue = 1.0f / 16.0f;
                    break;
                case "1/8":
                    guardIntervalValue = 1.0f / 8.0f;
                    break;
                case "1/4":
                    guardIntervalValue = 1.0f / 4.0f;
                    break;
                    
            }
            
            try
            {
                // Example: mode index 2 (value 3) with "1/16" gives 9024 / (1512 * 8 * 204 *
                // 1.0625) ≈ 0.00344.
                bbt = (float)(9024.0 / (1512.0 * Math.Pow(2.0,modeValue)* 204.0 * (1+guardIntervalValue)));
                bitrateBBT = payload + bbt + bitOverall;
            }
            catch (Exception ex)
            {
            }
            return bitrateBBT;
        }

        
    }
}
