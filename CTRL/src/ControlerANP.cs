/*
 * Loads a text file of product codes into a dictionary the first time a description is requested,
 * and keeps one shared instance so the file is read only once. Each line holds a nine-character
 * code, one separator character, and then the description.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BLL;

namespace CTRL
{
    public class ControlerANP
    {
        private ControlerANP()
        {
        }

        private static ControlerANP controlerANP = null;

        private Dictionary<string, string> lista = null;

        /// <summary>
        /// The shared instance is created on the first call, and the same object is returned after
        /// that.
        /// </summary>
        public static ControlerANP GetControlerANP()
        {
            if (controlerANP == null)
            {
                controlerANP = new ControlerANP();
            }
            return controlerANP;
        }

        private void loadTxt()
        {
            if (lista != null)
            {
                return;
            }
            try
            {
                using (StreamReader sr = new StreamReader("lista anp.txt"))
                {
                    lista = new Dictionary<string, string>();
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        var codigo = line.Substring(0, 9);
                        var desc = line.Substring((9 + 1));
                        // If a code appears twice, the first line wins and later ones are skipped.
                        if (!lista.ContainsKey(codigo))
                        {
                            lista.Add(codigo, desc);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro com a lista anp.txt", ex);
            }
        }

        public String getDesc(String codigo)
        {
            // This does nothing after the first successful load.
            loadTxt();
            if (lista.ContainsKey(codigo))
            {
                return lista[codigo];
            }
            else
            {
                // An unknown code throws an exception instead of returning null.
                throw new Exception("Código ANP " + codigo + " não existe!");
            }
        }
    }
}
