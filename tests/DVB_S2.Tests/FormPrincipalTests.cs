/*
 * Runs xUnit tests against the real main window. xUnit builds a new class instance per test, so
 * each test gets a fresh form that is shown in the constructor and disposed afterwards. Helpers
 * find a page by its name and a control by its name within that page, set inputs, select the page
 * and click a button. Results are parsed back as doubles. Expected values are written as the
 * arithmetic the chosen list items imply, so each list index in a test maps to an item in the
 * form's arrays.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DVB_S2.Tests
{
    /// <summary>
    /// Each test drives the main window as Main creates it: it fills the boxes, picks the list
    /// items, clicks the button on its selected page and reads the result box.
    /// </summary>
    public class FormPrincipalTests : IDisposable
    {
        /// <summary>
        /// Parallel runs are disabled for the assembly, so only one form and one message loop are
        /// active at a time.
        /// </summary>
        readonly FormPrincipal form = new FormPrincipal();

        public FormPrincipalTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        T Controle<T>(string pagina, string nome) where T : Control
        {
            // Searches all nested controls for the page and takes the first match, then indexes
            // that page's own Controls, because control names repeat across pages.
            return (T)form.Controls.Find(pagina, true)[0].Controls[nome];
        }

        void Preencher(string pagina, string caixa, double valor, string lista, int indice)
        {
            // ToString and the later double.Parse both use the current culture, so 27.5 may travel
            // as "27,5"; the number boxes accept either separator.
            Controle<TextBox>(pagina, caixa).Text = valor.ToString();
            Controle<ComboBox>(pagina, lista).SelectedIndex = indice;
        }

        double Clicar(string pagina, string botao, string resultado)
        {
            TabPage aba = (TabPage)form.Controls.Find(pagina, true)[0];
            ((TabControl)aba.Parent).SelectedTab = aba;
            // PerformClick raises Click only when the button can be selected, which requires it to
            // be visible. The page is therefore made the selected tab, and pending messages are
            // processed before the click.
            Application.DoEvents();
            Controle<Button>(pagina, botao).PerformClick();
            return double.Parse(Controle<TextBox>(pagina, resultado).Text);
        }

        [Fact]
        public void Inicia_com_as_paginas_e_os_primeiros_itens()
        {
            TabControl abas = (TabControl)form.Controls[0];
            Assert.Equal(new[] { "DVB-S", "DVB-S2", "DVB-C", "ISDB-T" }, new[] { abas.TabPages[0].Text, abas.TabPages[1].Text, abas.TabPages[2].Text, abas.TabPages[3].Text });
            Assert.Equal("DVB-S", abas.SelectedTab.Text);
            Assert.Equal("1/2", Controle<ComboBox>("DVB-S", "FEC").Text);
            Assert.Equal("0.05", Controle<ComboBox>("DVB-S", "RollOff").Text);
        }

        [Fact]
        public void DVBS_bitrate_para_symbol_rate()
        {
            Preencher("DVB-S", "Bitrate", 38, "FEC", 2);
            Assert.Equal(38 * 204.0 / 188 * 4 / 3 / 2, Clicar("DVB-S", "BitrateSR", "SymbolRate"), 9);
        }

        [Fact]
        public void DVBS_symbol_rate_para_bitrate()
        {
            Preencher("DVB-S", "SymbolRate", 27.5, "FEC", 3);
            Assert.Equal(27.5 * 188 / 204.0 * 5 / 6 * 2, Clicar("DVB-S", "SRBitrate", "Bitrate"), 9);
        }

        [Fact]
        public void DVBS_symbol_rate_para_banda()
        {
            Preencher("DVB-S", "SymbolRate", 27.5, "RollOff", 3);
            Assert.Equal(27.5 * 1.20, Clicar("DVB-S", "SRBW", "Bandwidth"), 9);
        }

        [Fact]
        public void DVBS_banda_para_symbol_rate()
        {
            Preencher("DVB-S", "Bandwidth", 36, "RollOff", 6);
            Assert.Equal(36 / 1.35, Clicar("DVB-S", "BWSR", "SymbolRate"), 9);
        }

        [Fact]
        public void Letra_recusada_e_digito_virgula_e_backspace_aceitos()
        {
            TextBox caixa = Controle<TextBox>("DVB-S", "Bitrate");
            // OnKeyPress is protected, so it is invoked by reflection to raise KeyPress as a
            // keystroke would; only 'a' should come back Handled.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char tecla in "a5,\b")
            {
                KeyPressEventArgs e = new KeyPressEventArgs(tecla);
                onKeyPress.Invoke(caixa, new object[] { e });
                Assert.Equal(tecla == 'a', e.Handled);
            }
        }

        [Fact]
        public void DVBS2_bitrate_para_symbol_rate_sem_e_com_pilotos()
        {
            // FEC index 6 is "3/4", with QPSK and no pilots left at their defaults.
            Preencher("DVB-S2", "Bitrate", 38, "FEC", 6);
            Assert.Equal(38 * 64800 / (360 / 361.0) / (2 * 48328), Clicar("DVB-S2", "BitrateSR", "SymbolRate"), 9);

            // 8PSK, 2/3: 240 slots, 14 pilot blocks.
            Controle<ComboBox>("DVB-S2", "Modulation").SelectedIndex = 1;
            Controle<ComboBox>("DVB-S2", "FEC").SelectedIndex = 5;
            Controle<CheckBox>("DVB-S2", "Pilots").Checked = true;
            Assert.Equal(38 * 64800 / (21600 / (90 * 241 + 36 * 14.0)) / (3 * 42960), Clicar("DVB-S2", "BitrateSR", "SymbolRate"), 9);
        }

        [Fact]
        public void DVBC_as_quatro_conversoes()
        {
            // Modulation index 4 is 256-QAM, hence the division by 8 bits, and index 2 is 64-QAM,
            // hence the ×6. Roll-off index 1 is "0.15" and index 0 is "0.13".
            Preencher("DVB-C", "Bitrate", 38, "Modulation", 4);
            Assert.Equal(38 * 204.0 / 188 / 8, Clicar("DVB-C", "BitrateSR", "SymbolRate"), 9);
            Preencher("DVB-C", "SymbolRate", 6.9, "Modulation", 2);
            Assert.Equal(6.9 * 188 / 204.0 * 6, Clicar("DVB-C", "SRBitrate", "Bitrate"), 9);
            Preencher("DVB-C", "SymbolRate", 6.9, "RollOff", 1);
            Assert.Equal(6.9 * 1.15, Clicar("DVB-C", "SRBW", "Bandwidth"), 9);
            Preencher("DVB-C", "Bandwidth", 8, "RollOff", 0);
            Assert.Equal(8 / 1.13, Clicar("DVB-C", "BWSR", "SymbolRate"), 9);
        }

        [Fact]
        public void ISDBT_camadas_payload_e_BTS()
        {
            // Layer A: 1 segment, QPSK, 2/3; layer B: 12 segments, 64-QAM, 3/4; layer C unused;
            // guard interval 1/8, mode 3.
            Controle<NumericUpDown>("ISDB-T", "SegmentsA").Value = 1;
            Controle<ComboBox>("ISDB-T", "FECA").SelectedIndex = 1;
            Controle<NumericUpDown>("ISDB-T", "SegmentsB").Value = 12;
            Controle<ComboBox>("ISDB-T", "ModulationB").SelectedIndex = 2;
            Controle<ComboBox>("ISDB-T", "FECB").SelectedIndex = 2;
            Controle<ComboBox>("ISDB-T", "GuardInterval").SelectedIndex = 2;
            Controle<ComboBox>("ISDB-T", "Mode").SelectedIndex = 2;
            // The ISDB-T page computes in float, so these checks use 4 decimal places instead of
            // 9; the 1.125 factor comes from guard index 2, "1/8".
            double divisor = 1512 * 1.125 * 204;
            double a = 96 * 2 * (2 / 3.0) * 6 * 188 / divisor, b = 12 * 96 * 6 * 0.75 * 6 * 188 / divisor;
            Assert.Equal(a + b + 9024 / (divisor * 8) + 0.15, Clicar("ISDB-T", "Calcular", "BTS"), 4);
            Assert.Equal(a, double.Parse(Controle<TextBox>("ISDB-T", "BitrateA").Text), 4);
            Assert.Equal(b, double.Parse(Controle<TextBox>("ISDB-T", "BitrateB").Text), 4);
            Assert.Equal("0", Controle<TextBox>("ISDB-T", "BitrateC").Text);
            Assert.Equal(a + b, double.Parse(Controle<TextBox>("ISDB-T", "Payload").Text), 4);
        }
    }
}
