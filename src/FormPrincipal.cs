/*
 * Builds the calculator window entirely in code. A tab control fills the form and gets one page
 * per standard. Each page's buttons pass the text of an input box and the index or text of its
 * list choices to a conversion object, then write the returned number into an output box. DVB-S
 * and DVB-C share one layout and reach their conversions through delegates, while DVB-S2 and
 * ISDB-T have layouts of their own. The helpers at the end create, name, place and add every
 * control, so the page builders give only texts, names and coordinates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DVB_S2
{
    /// <summary>
    /// Main window, built in code: one tab page per standard, each joined to its conversion class.
    /// Every control is named, so that a page's Controls[name] finds it.
    /// </summary>
    public class FormPrincipal : Form
    {
        /// <summary>
        /// Used only for its key filter on the numeric boxes; the four objects below hold the
        /// conversions that the buttons call.
        /// </summary>
        ClassPrincipal principal = new ClassPrincipal();
        ClassDVBS dvbs = new ClassDVBS();
        ClassDVBS2 dvbs2 = new ClassDVBS2();
        ClassDVBC dvbc = new ClassDVBC();
        ClassISDBT isdbt = new ClassISDBT();
        /// <summary>
        /// The constructor fills this with pages in the order DVB-S, DVB-S2, DVB-C, ISDB-T, which
        /// is also the tab order, and the first page added is selected at start.
        /// </summary>
        TabControl abas = new TabControl { Dock = DockStyle.Fill };

        public FormPrincipal()
        {
            Text = "Calculadora DVB-S, DVB-S2, DVB-C e ISDB-T";
            ClientSize = new Size(520, 260);
            Controls.Add(abas);
            // DVB-C reuses this layout with modulation orders where DVB-S has FEC rates. Each
            // button passes the selected index, not the text, so the item order here must match
            // the indices the conversion methods read.
            PaginaConversao("DVB-S", "FEC", "FEC", new[] { "1/2", "2/3", "3/4", "5/6", "7/8" },
                new[] { "0.05", "0.10", "0.15", "0.20", "0.25", "0.30", "0.35" },
                dvbs.DRSR_DVBS, dvbs.SRDR_DVBS, dvbs.SRBW_DVBS, dvbs.BWSR_DVBS);
            PaginaDVBS2();
            PaginaConversao("DVB-C", "Modulation", "Modulação", new[] { "16-QAM", "32-QAM", "64-QAM", "128-QAM", "256-QAM" },
                new[] { "0.13", "0.15" },
                dvbc.DRSR_DVBC, dvbc.SRDR_DVBC, dvbc.SRBW_DVBC, dvbc.BWSR_DVBC);
            PaginaISDBT();
        }

        /// <summary>
        /// The DVB-S and DVB-C page: three number boxes, a list for the bitrate conversions, a
        /// roll-off list for the bandwidth ones, and a button per conversion.
        /// </summary>
        void PaginaConversao(string nome, string nomeLista, string rotuloLista, string[] itens, string[] rollOffs,
            Func<string, int, double> drsr, Func<string, int, double> srdr, Func<string, int, double> srbw, Func<string, int, double> bwsr)
        {
            TabPage pagina = Pagina(nome);
            TextBox bitrate = Campo(pagina, "Bitrate (Mbit/s)", "Bitrate", Numero(), 10, 15);
            TextBox taxaSimbolos = Campo(pagina, "Taxa de símbolos (MS/s)", "SymbolRate", Numero(), 10, 45);
            TextBox banda = Campo(pagina, "Largura de banda (MHz)", "Bandwidth", Numero(), 10, 75);
            ComboBox lista = Campo(pagina, rotuloLista, nomeLista, Lista(itens), 10, 105);
            ComboBox rollOff = Campo(pagina, "Roll-off", "RollOff", Lista(rollOffs), 10, 135);
            // Bitrate conversions read the FEC or modulation list, and bandwidth conversions read
            // the roll-off list. For example, the tests expect DVB-S roll-off index 3 ("0.20") to
            // turn 27.5 MS/s into 27.5 × 1.20 = 33 MHz. The buttons are 110 wide and 120 apart, at
            // y 180.
            Botao(pagina, "Bitrate → SR", "BitrateSR", 10, (s, e) => Converter(bitrate, lista, taxaSimbolos, drsr));
            Botao(pagina, "SR → Bitrate", "SRBitrate", 130, (s, e) => Converter(taxaSimbolos, lista, bitrate, srdr));
            Botao(pagina, "SR → BW", "SRBW", 250, (s, e) => Converter(taxaSimbolos, rollOff, banda, srbw));
            Botao(pagina, "BW → SR", "BWSR", 370, (s, e) => Converter(banda, rollOff, taxaSimbolos, bwsr));
        }

        void PaginaDVBS2()
        {
            TabPage pagina = Pagina("DVB-S2");
            TextBox bitrate = Campo(pagina, "Bitrate (Mbit/s)", "Bitrate", Numero(), 10, 15);
            ComboBox modulacao = Campo(pagina, "Modulação", "Modulation", Lista(new[] { "QPSK", "8PSK", "16APSK", "32APSK" }), 10, 45);
            ComboBox fec = Campo(pagina, "FEC", "FEC", Lista(new[] { "1/4", "1/3", "2/5", "1/2", "3/5", "2/3", "3/4", "4/5", "5/6", "8/9", "9/10" }), 10, 75);
            CheckBox pilotos = Campo(pagina, "Pilotos", "Pilots", new CheckBox(), 10, 105);
            TextBox taxaSimbolos = Campo(pagina, "Taxa de símbolos (MS/s)", "SymbolRate", new TextBox { ReadOnly = true }, 10, 135);
            // Modulation goes by index, FEC by its text and pilots as a flag. The symbol-rate box
            // is read-only, so this page converts only from bitrate to symbol rate.
            Botao(pagina, "Bitrate → SR", "BitrateSR", 10, (s, e) => taxaSimbolos.Text =
                dvbs2.DRSR_DVBS2(bitrate.Text, modulacao.SelectedIndex, (string)fec.SelectedItem, pilotos.Checked).ToString());
        }

        /// <summary>
        /// Three layers in rows (segments, modulation, FEC, bitrate), the shared guard interval and
        /// mode, and the payload and BTS rates.
        /// </summary>
        void PaginaISDBT()
        {
            TabPage pagina = Pagina("ISDB-T");
            // Guard interval and mode are shared by all three layers, and the guard text feeds
            // both each layer's rate and the BTS calculation.
            ComboBox guarda = Campo(pagina, "Intervalo de guarda", "GuardInterval", Lista(new[] { "1/32", "1/16", "1/8", "1/4" }), 10, 15);
            ComboBox modo = Campo(pagina, "Modo", "Mode", Lista(new[] { "Modo 1", "Modo 2", "Modo 3" }), 10, 45);
            string[] colunas = { "Segmentos", "Modulação", "FEC", "Bitrate (Mbit/s)" };
            // Headers at x 90, 195, 300 and 405 line up with each row's segment box (10 + 80),
            // modulation, FEC and bitrate controls.
            for (int c = 0; c < colunas.Length; c++)
                Rotulo(pagina, colunas[c], 90 + 105 * c, 78);
            NumericUpDown[] segmentos = new NumericUpDown[3];
            ComboBox[] modulacoes = new ComboBox[3], fecs = new ComboBox[3];
            TextBox[] bitrates = new TextBox[3];
            for (int i = 0; i < 3; i++)
            {
                string camada = "ABC".Substring(i, 1);
                int y = 100 + 28 * i;
                // Segments run from 0, the default minimum, to 13. With the cap in the handler
                // below, a typed 20 becomes 13, while text that is not an unsigned integer leaves
                // Value untouched.
                segmentos[i] = Campo(pagina, "Camada " + camada, "Segments" + camada, new NumericUpDown { Maximum = 13 }, 10, y, 80, 100);
                // Mono's NumericUpDown loses a one-key edit made after its Value was set, so the typed number sets Value here.
                segmentos[i].TextChanged += (s, e) => { uint n; if (uint.TryParse(((Control)s).Text, out n)) ((NumericUpDown)s).Value = Math.Min(n, 13); };
                modulacoes[i] = Colocar(pagina, "Modulation" + camada, Lista(new[] { "QPSK", "16-QAM", "64-QAM" }), 195, y);
                fecs[i] = Colocar(pagina, "FEC" + camada, Lista(new[] { "1/2", "2/3", "3/4", "5/6", "7/8" }), 300, y);
                bitrates[i] = Colocar(pagina, "Bitrate" + camada, new TextBox { ReadOnly = true }, 405, y);
            }
            TextBox payload = Campo(pagina, "Payload (Mbit/s)", "Payload", new TextBox { ReadOnly = true }, 10, 190, 100);
            TextBox bts = Campo(pagina, "BTS (Mbit/s)", "BTS", new TextBox { ReadOnly = true }, 260, 190, 80);
            // Each layer's rate comes from its segment count, modulation index, FEC text and the
            // guard text. payloadBitrate combines the three rates, and compressedBTS takes that
            // total with the mode index. The tests expect a layer left at 0 segments to show 0.
            Botao(pagina, "Calcular", "Calcular", 405, (s, e) =>
            {
                float[] taxas = new float[3];
                for (int i = 0; i < 3; i++)
                {
                    taxas[i] = isdbt.bitratePorLayer((int)segmentos[i].Value, modulacoes[i].SelectedIndex, (string)fecs[i].SelectedItem, (string)guarda.SelectedItem);
                    bitrates[i].Text = taxas[i].ToString();
                }
                float total = isdbt.payloadBitrate(taxas[0], taxas[1], taxas[2]);
                payload.Text = total.ToString();
                bts.Text = isdbt.compressedBTS(total, modo.SelectedIndex, (string)guarda.SelectedItem).ToString();
            }, 15);
        }

        /// <summary>
        /// SRBW and BWSR let a parse failure reach their caller: it is answered here with the
        /// same warning that the other conversions give.
        /// </summary>
        void Converter(TextBox origem, ComboBox lista, TextBox destino, Func<string, int, double> conversao)
        {
            // Any exception from parsing or converting is caught before the assignment completes,
            // so the destination keeps its previous text and only the warning appears.
            try
            {
                destino.Text = conversao(origem.Text, lista.SelectedIndex).ToString();
            }
            catch (Exception)
            {
                MessageBox.Show("Digite valores válidos: [0 a 9], [,] ou [.]", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        TabPage Pagina(string nome)
        {
            // Name equals the tab title, so Controls.Find(title, true) can locate the page, as the
            // tests do.
            TabPage pagina = new TabPage(nome) { Name = nome };
            abas.TabPages.Add(pagina);
            return pagina;
        }

        TextBox Numero()
        {
            TextBox caixa = new TextBox();
            // The tests show this filter refusing a letter while passing digits, the comma and
            // backspace.
            caixa.KeyPress += (s, e) => principal.filtraLetras(e);
            return caixa;
        }

        ComboBox Lista(string[] itens)
        {
            // DropDownList forbids typed text and index 0 is selected at once, so every list
            // starts on its first item and the string casts of SelectedItem get a listed item.
            ComboBox lista = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            lista.Items.AddRange(itens);
            lista.SelectedIndex = 0;
            return lista;
        }

        void Rotulo(TabPage pagina, string texto, int x, int y)
        {
            pagina.Controls.Add(new Label { Text = texto, Location = new Point(x, y), AutoSize = true });
        }

        T Colocar<T>(TabPage pagina, string nome, T controle, int x, int y, int largura = 100) where T : Control
        {
            // Controls[name] looks this up; names such as Bitrate or FEC repeat across pages but
            // are unique within a page.
            controle.Name = nome;
            controle.Location = new Point(x, y);
            controle.Width = largura;
            pagina.Controls.Add(controle);
            return controle;
        }

        /// <summary>
        /// A label at (x, y) with its control a column to the right.
        /// </summary>
        T Campo<T>(TabPage pagina, string rotulo, string nome, T controle, int x, int y, int coluna = 160, int largura = 150) where T : Control
        {
            Rotulo(pagina, rotulo, x, y + 3);
            return Colocar(pagina, nome, controle, x + coluna, y, largura);
        }

        void Botao(TabPage pagina, string texto, string nome, int x, EventHandler clique, int y = 180)
        {
            // The default y 180 is the button row of the conversion pages, and ISDB-T passes 15.
            Colocar(pagina, nome, new Button { Text = texto }, x, y, 110).Click += clique;
        }
    }
}
