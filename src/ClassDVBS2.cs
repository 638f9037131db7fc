/*
 * Computes a second-generation satellite symbol rate from a useful bit rate, a modulation index, a
 * code-rate string and a pilot flag. The constants hold the payload size per code rate and the
 * number of 90-symbol slots per 64800-bit frame for each modulation. The method first picks both
 * lookups. It then derives the share of transmitted symbols that carry data and scales the bit
 * rate by frame bits over payload bits. A parse error shows a warning and returns 0.
 */
using System;
using System.Windows.Forms;

namespace DVB_S2
{
    class ClassDVBS2
    {
        //Kbch é o tamanho da palavra de modulação antes da codificação de canal (FEC) (Tamanho da palavra - Bits de paridade)
        const int Kbch_size1 = 16008; //1/4
        const int Kbch_size2 = 21408; //1/3
        const int Kbch_size3 = 25728; //2/5
        const int Kbch_size4 = 32208; //1/2
        const int Kbch_size5 = 38688; //3/5
        const int Kbch_size6 = 43040; //2/3
        const int Kbch_size7 = 48408; //3/4
        const int Kbch_size8 = 51648; //4/5
        const int Kbch_size9 = 53840; //5/6
        const int Kbch_size10 = 57472;//8/9
        const int Kbch_size11 = 58192;//9/10

        /// <summary>
        /// Each value equals 64800 / (90 * bits per symbol), for example 64800 / (90 * 2) = 360 for
        /// 2 bits. The value s is therefore the number of 90-symbol slots in one frame.
        /// </summary>
        const double S1 = 360.0; //QPSK
        const double S2 = 240.0; //8PSK
        const double S3 = 180.0; //16APSK
        const double S4 = 144.0; //32APSK

        const double code_rate1 = 1.0 / 4.0;
        const double code_rate2 = 1.0 / 3.0;
        const double code_rate3 = 2.0 / 5.0;
        const double code_rate4 = 1.0 / 2.0;
        const double code_rate5 = 3.0 / 5.0;
        const double code_rate6 = 2.0 / 3.0;
        const double code_rate7 = 3.0 / 4.0;
        const double code_rate8 = 4.0 / 5.0;
        const double code_rate9 = 5.0 / 6.0;
        const double code_rate10 = 8.0 / 9.0;
        const double code_rate11 = 9.0 / 10.0;

        /// <summary>
        /// Modulation 0 to 3 selects s and the bits per symbol (Modulation + 2). The Fec string
        /// must match one of the eleven listed rates exactly to select a payload size.
        /// </summary>
        public double DRSR_DVBS2(string Bitrate, int Modulation, string Fec, bool Pilots)
        {
            double SymbolRate = 0.0;
            double modulo_trama_fisica = 0.0;
            double s = 0;
            int kbchsize = 0;

            switch (Modulation)
            {
                case 0:
                    s = S1;
                    break;
                case 1:
                    s = S2;
                    break;
                case 2:
                    s = S3;
                    break;
                case 3:
                    s = S4;
                    break;
            }

            switch (Fec)
            {
                case "1/4":
                    kbchsize = Kbch_size1;
                    break;
                case "1/3":
                    kbchsize = Kbch_size2;
                    break;
                case "2/5":
                    kbchsize = Kbch_size3;
                    break;
                case "1/2":
                    kbchsize = Kbch_size4;
                    break;
                case "3/5":
                    kbchsize = Kbch_size5;
                    break;
                case "2/3":
                    kbchsize = Kbch_size6;
                    break;
                case "3/4":
                    kbchsize = Kbch_size7;
                    break;
                case "4/5":
                    kbchsize = Kbch_size8;
                    break;
                case "5/6":
                    kbchsize = Kbch_size9;
                    break;
                case "8/9":
                    kbchsize = Kbch_size10;
                    break;
                case "9/10":
                    kbchsize = Kbch_size11;
                    break;
            }

            try
            {
                if (Pilots == true)
                {
                    // With pilots, each frame gains one 90-symbol slot plus 36 symbols for every
                    // whole group of 16 slots; the int cast drops the fraction. Example for s =
                    // 360: (359 / 16) truncates to 22, so the result is 32400 / (32490 + 792) ≈
                    // 0.9735.
                    modulo_trama_fisica = (90.0 * s) / ((90.0 * (s + 1.0)) + (36 * (int)((s - 1.0) / 16.0)));
                }
                else
                {
                    // Without pilots only the extra slot is counted. For s = 360 this gives 360 /
                    // 361 ≈ 0.9972.
                    modulo_trama_fisica = s / (s + 1.0);
                }

                // Frame bits divided by the data share gives channel bits per frame. Dividing by
                // bits per symbol times (Kbch - 80) turns the bit rate into a symbol rate.
                // Example: "50", index 0, "3/4", no pilots gives 50 * 64980 / (2 * 48328) ≈ 33.61.
                SymbolRate = double.Parse(Bitrate) * (64800.0 / modulo_trama_fisica) / ((Modulation + 2) * (kbchsize - 80));
            }
            catch (Exception ex)
            {
                // Reached when the bit-rate string does not parse; SymbolRate is still 0 at that
                // point.
                MessageBox.Show("Digite valores válidos: [0 a 9], [,] ou [.]", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return SymbolRate;
        }

    }
}
