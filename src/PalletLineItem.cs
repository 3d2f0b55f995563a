/*
 * Holds one pallet line, made of a key, a description and a quantity, each a plain read-write
 * property over a protected field.
 */
using System;

namespace CabineTRACK.CALVENEX.RGStation
{
   public class PalletLineItem
    {

        protected String _ItemCode;
        public String ItemCode
        {
            get { return _ItemCode; }
            set { _ItemCode = value; }
        }

        protected String _Description;
        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
     
        protected int _Qty;
        public int Qty
        {
            get { return _Qty; }
            set { _Qty = value; }
        }

        public PalletLineItem()
        {
        }

        /// <summary>
        /// PalletGroup passes its composite key here as ItemCode, so this property holds the item
        /// code plus the item number, not the bare code.
        /// </summary>
        public PalletLineItem(String ItemCode, String Description, int Qty)
        {
            _ItemCode = ItemCode;
            _Description = Description;
            _Qty = Qty;
        }
    }
}
