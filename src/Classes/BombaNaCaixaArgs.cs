/*
 * Event data pairing a box with the bomb dropped into it; Player scores only when their colours
 * match.
 */
using System;

namespace Bombas.Classes
{
    public class BombaNaCaixaArgs : EventArgs
    {
        public Caixa Caixa { get; set; }
        public Bomba SelectedBomba { get; set; }
        public BombaNaCaixaArgs(Caixa caixa, Bomba selectedBomba)
        {
            this.Caixa = caixa;
            this.SelectedBomba = selectedBomba;
        }
    }
}
