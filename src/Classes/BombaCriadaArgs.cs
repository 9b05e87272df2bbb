/*
 * Event data carrying the colour of a new bomb; each Caixa compares it with its own colour.
 */
using System;

namespace Bombas.Classes
{
    public class BombaCriadaArgs : EventArgs
    {
        public BombasManager.Cores Tipo { get; set; }
        public BombaCriadaArgs(BombasManager.Cores tipo )
        {
            this.Tipo = tipo;
        }
    }
}
