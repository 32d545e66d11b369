/*
 * Plain holder pairing a text value with a decimal kms figure.
 */
using System;

namespace BLL
{
    public class distanciaMaps
    {
        private String text;
        private Decimal kms;

        public String Text { get { return text; } set { text = value; } }
        public Decimal Kms { get { return kms; } set { kms = value; } }


    }
}
