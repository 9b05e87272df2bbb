/*
 * Event data carrying the bomb that exploded; Player takes a life on each such event.
 */
using System;
namespace Bombas.Classes
{
    public class BombaExplodedArgs : EventArgs
    {
        public Bomba Bomba { get; set; }
        public BombaExplodedArgs(Bomba bomba)
        {
            this.Bomba = bomba;
        }
    }
}
