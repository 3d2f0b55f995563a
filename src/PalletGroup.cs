/*
 * Tracks the products on a pallet in two views kept in step: a list of unique tag strings, and
 * line items grouped by item code plus the tag's item number. AddProduct and RemoveProduct update
 * both together. The getters return the live collections, so edits made through them can put the
 * two views out of step. ClearAll empties both at once.
 */
using System;
using System.Collections.Generic;
using RenleTro.CabineTRACK.CALVENEX;

namespace CabineTRACK.CALVENEX.RGStation
{
    class PalletGroup
    {
        /// <summary>
        /// Holds tag strings from IAWCTag.ToString(); each appears at most once, which is how a
        /// repeated tag is turned away.
        /// </summary>
        private List<string> Products;
        /// <summary>
        /// Keyed and ordered by item code joined to the tag's item number; each entry's Qty counts
        /// the products sharing that key.
        /// </summary>
        private SortedList<string, PalletLineItem> LineItems;

        public List<string> GetProducts()
        {
            return Products;
        }

        public SortedList<string, PalletLineItem> GetLineItems()
        {
            return LineItems;
        }

        public int GetProductCount()
        {
            return this.Products.Count;
        }

        /// <summary>
        /// Compares by the tag's string form, so a null tag throws here, while AddProduct returns
        /// false for one.
        /// </summary>
        public Boolean ContainsProduct(IAWCTag Tag)
        {
            return this.Products.Contains(Tag.ToString());
        }

        public Boolean ContainsProduct(String TagID)
        {
            return this.Products.Contains(TagID);
        }

        public Boolean AddProduct(IAWCTag Tag, String Description, String ItemCode, int Qty)
        {
            if (Tag == null)
            {
                return false;
            }

            String itemTagId = Tag.ToString();

            if (this.Products.Contains(itemTagId))
            {
                return false;
            }
            else
            {
                this.Products.Add(itemTagId);
                // For example, item code "AB" and an item number printing as 7 give the key "AB7".
                string lineItemKey = ItemCode + Tag.ItemNumber;

                if (LineItems.ContainsKey(lineItemKey))
                {
                    // An existing line grows by exactly one; the Qty argument is used only when
                    // the line is first created.
                    LineItems[lineItemKey].Qty = LineItems[lineItemKey].Qty + 1;
                }
                else
                {
                    LineItems.Add(lineItemKey, new PalletLineItem(lineItemKey, Description, Qty));
                }

                return true;
            }    
        }

        public Boolean RemoveProduct(IAWCTag Tag, String ItemCode)
        {
            if (Tag != null)
            {
                String productTagId = Tag.ToString();
                if (this.Products.Contains(productTagId))
                {
                    this.Products.Remove(productTagId);
                    string lineItemKey = ItemCode + Tag.ItemNumber;

                    if (LineItems.ContainsKey(lineItemKey))
                    {
                        // A line at one or below is dropped rather than decremented, so a
                        // decrement never leaves a line at zero or below.
                        if (LineItems[lineItemKey].Qty <= 1)
                        {
                          LineItems.Remove(lineItemKey);
                        }
                        else
                        {
                          LineItems[lineItemKey].Qty = LineItems[lineItemKey].Qty - 1;
                        }
                    }

                    // Returns true whenever the tag was present, even if no matching line item was
                    // found.
                    return true;
                }                
            }

            return false;
        }

        public void ClearAll()
        {
            this.Products.Clear();
            this.LineItems.Clear();
        }

        public PalletGroup()
        {
            this.Products = new List<string>();
            this.LineItems = new SortedList<string, PalletLineItem>();
        }
    }
}
