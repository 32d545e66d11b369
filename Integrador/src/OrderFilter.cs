/*
 * A model filter for the object list view that keeps the orders whose own UIFilter accepts the
 * upper-cased search text.
 */
using System;
using BrightIdeasSoftware;
using iFood;

namespace Integrador
{
    public class OrderFilter : IModelFilter
    {
        private string filter;
        public OrderFilter(string filter)
        {
            // A null filter string throws here.
            this.filter = filter.ToUpper();
        }

        public bool Filter(object modelObject) 
        {
            return ((Order)modelObject).UIFilter(this.filter);
        }
    }
}
