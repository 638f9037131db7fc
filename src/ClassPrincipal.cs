/*
 * Filters a key press: any character that is not a digit, punctuation or control key is marked
 * handled, so the control ignores it.
 */
using System;
using System.Windows.Forms;

namespace DVB_S2
{
    class ClassPrincipal
    {
        public void filtraLetras(KeyPressEventArgs e)

        {
            try
            {
                if (char.IsNumber(e.KeyChar) == false && char.IsPunctuation(e.KeyChar) == false && char.IsControl(e.KeyChar) == false)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
