/*
 * Turns the rows of a DataTable into entries for the System.Windows.Forms.Calendar control, then
 * adds daily summary entries on top of them. getItens builds one entry per row and passes each one
 * the entry built just before it, so entries of the same kind on the same day stack into
 * consecutive two-hour slots. addItensTop then sums the entries into one Total per kind and day,
 * and one Saldo per day. Each getItens call overwrites the static Count and Saldo, so they always
 * describe the most recent table.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.Calendar;

namespace TelasComuns
{
    public class CalendarItemCuston: CalendarItem
    {
        /// <summary>
        /// Values are the integers stored in the tipo column. An unknown number still casts, but it
        /// gets no background color and no noon shift.
        /// </summary>
        public enum TipoItem
        {
            Receita = 0,
            Despesa,
            Saldo,
            // Income entries are customers' bills (tipo 0 of inicioDAO.getEventos) and expense
            // entries are installments of accounts (tipo 1), which is what the callers open them as.
            Cliente = Receita,
            Conta = Despesa
        }

        /// <summary>
        /// Number of row entries from the last getItens call, not counting the Total and Saldo
        /// entries.
        /// </summary>
        public static int Count
        {
            get { return count; }
        }
        private static int count;

        /// <summary>
        /// Sum of every daily Saldo from the last getItens call, which equals the sum of all row
        /// values in that table.
        /// </summary>
        public static decimal Saldo
        {
            get { return saldo; }
        }
        private static decimal saldo;

        public TipoItem Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
        private TipoItem tipo;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private int id;

        public int SubId
        {
            get { return subId; }
            set { subId = value; }
        }
        private int subId;

        public decimal Valor
        {
            get { return valor; }
            set { valor = value; }
        }
        private decimal valor;

        public bool Pago
        {
            get { return pago; }
            set { pago = value; }
        }
        private bool pago;

        public DateTime DataPagamento
        {
            get { return dataPagamento; }
            set { dataPagamento = value; }
        }
        private DateTime dataPagamento;

        /// <summary>
        /// Reads the columns tipo, id, subid, data, valor, desc and pago by name. The pago text is
        /// passed as the payment date, and a DBNull cell becomes an empty string, which leaves the
        /// entry unpaid.
        /// </summary>
        private static CalendarItemCuston getCalendarItem(Calendar calendar, DataRow row, CalendarItemCuston lastItem)
        {
            return new CalendarItemCuston(calendar, row["tipo"].ToString(), row["id"].ToString(), row["subid"].ToString(), row["data"].ToString(), row["valor"].ToString(), row["desc"].ToString(), row["pago"].ToString(), lastItem);
        }

        private static List<CalendarItemCuston> getCalendarItens(Calendar calendar, DataTable table)
        {
            List<CalendarItemCuston> items = new List<CalendarItemCuston>();

            // Each row is compared only with the entry built just before it, null for the first
            // row. Rows must therefore arrive grouped by kind and day; a row that follows another
            // kind restarts at its own time.
            foreach (DataRow row in table.Rows)
                items.Add(getCalendarItem(calendar, row, items.Count == 0 ? null : items[items.Count - 1]));

            return items;
        }

        /// <summary>
        /// With onlySaldo true, only the Total and Saldo entries are returned. Otherwise the row
        /// entries come first and the summaries follow, all cast to CalendarItem.
        /// </summary>
        public static List<CalendarItem> getItens(Calendar calendar, DataTable table, bool onlySaldo)
        {
            List<CalendarItemCuston> itens = getCalendarItens(calendar, table);
            CalendarItemCuston.count = itens.Count;
            var itens2 = addItensTop(calendar, itens);

            if (onlySaldo)
            {
                return itens2.Cast<CalendarItem>().ToList();
            }
            else
            {
                itens.AddRange(itens2);
                return itens.Cast<CalendarItem>().ToList();
            }
        }

        private static List<CalendarItemCuston> addItensTop(Calendar calendar, List<CalendarItemCuston> objItens)
        {
            List<CalendarItemCuston> itens = new List<CalendarItemCuston>();

            // Groups by kind and calendar day. For example, income rows of 100 and 50 on one day
            // give a Total of +150.00.
            var totalDia = (from row in objItens
                            group row by new
                            {
                                row.Tipo,
                                row.Date.Date
                            } into g
                            select new CalendarItemCuston(
                                calendar,
                                g.Key.Tipo,
                                g.Key.Date,
                                g.Sum(x => x.Valor)
                            )).ToList();

            // Adds the Totals of all kinds on a day, so the sign of each Valor decides whether it
            // raises or lowers the balance. For example, +150.00 and -80.00 give Saldo +70.00.
            var saldoDia = (from row in totalDia
                            group row by new
                            {
                                row.Date.Date
                            } into g
                            select new CalendarItemCuston(
                                calendar,
                                TipoItem.Saldo,
                                g.Key.Date,
                                g.Sum(x => x.Valor)
                            )).ToList();

            CalendarItemCuston.saldo = saldoDia.Sum(x => x.valor);

            itens.AddRange(totalDia);
            itens.AddRange(saldoDia);

            return itens;
        }

        /// <summary>
        /// These return the same colors that setColor uses for unpaid income, unpaid expense and
        /// paid entries.
        /// </summary>
        public static Color ColorReceita()
        {
            return Color.LightBlue;
        }

        public static Color ColorDespesa()
        {
            return Color.LightSalmon;
        }

        public static Color ColorPago()
        {
            return Color.LightGray;
        }

        /// <summary>
        /// Convert parses tipo and valor, so text that isn't a number throws; id and subId fall
        /// back to 0 when they don't parse. The text is the description without line breaks, then a
        /// new line and the signed value, so 12.5 shows as +12.50. Pago is true only when
        /// dataPagamento parses as a date.
        /// </summary>
        public CalendarItemCuston(Calendar calendar, string tipo, string id, string subId, string data, string valor, string desc, string dataPagamento, CalendarItemCuston lastItem)
            :base(calendar)
        {
            this.Tipo = (TipoItem)Convert.ToInt32(tipo);
            int.TryParse(id, out this.id);
            int.TryParse(subId, out this.subId);
            this.Valor = Convert.ToDecimal(valor);
            this.Text = desc.Replace("\r\n", string.Empty) + "\r\n" + this.valor.ToString("+0.00;-0.00");
            this.Pago = DateTime.TryParse(dataPagamento, out this.dataPagamento);

            this.StartDate = Convert.ToDateTime(data);

            // With data at 00:00, the first income of a day starts at 00:00, and each later income
            // of that day starts where the previous one ended (02:00, 04:00 and so on). Once the
            // previous income starts at 10:00, the next one keeps its own time.
            if (lastItem != null && Tipo == lastItem.Tipo && this.StartDate.Date == lastItem.StartDate.Date)
            {
                if (this.tipo != TipoItem.Receita || lastItem.StartDate.Hour != 10)
                {
                    // Expenses fill the afternoon. The first of a day moves to 12:00 and later
                    // ones follow at 14:00, 16:00 and so on; after the 22:00 slot, the next one
                    // goes to its own time plus 12 hours.
                    if (this.tipo == TipoItem.Despesa && lastItem.StartDate.Hour == 22)
                    {
                        StartDate = StartDate.AddHours(12);
                    }
                    else
                    {
                        StartDate = lastItem.EndDate;
                    }
                }
            }
            else if (this.tipo == TipoItem.Despesa)
            {
                StartDate = StartDate.AddHours(12);
            }

            // A 22:00 entry lasts 7198 seconds instead of two hours, so it ends at 23:59:58 on the
            // same day.
            if (this.StartDate.Hour == 22)
            {
                this.EndDate = this.StartDate.AddSeconds(7198);
            }
            else
            {
                this.EndDate = this.StartDate.AddHours(2);
            }

            setColor();
        }

        /// <summary>
        /// Builds a Total or Saldo summary that runs from data to 23:59:59 later. Pago is never set
        /// here, so setColor chooses the color by kind alone.
        /// </summary>
        public CalendarItemCuston(Calendar calendar, TipoItem tipo, DateTime data, decimal valor)
            :base(calendar)
        {
            this.Tipo = tipo;
            this.StartDate = data;
            this.EndDate = data.Add(new TimeSpan(23, 59, 59));
            this.Valor = valor;

            if (tipo == TipoItem.Saldo)
                this.Text = "Saldo " + valor.ToString("+0.00;-0.00");
            else
                this.Text = "Total " + valor.ToString("+0.00;-0.00");
            
            setColor();
        }

        /// <summary>
        /// Paid entries are gray whatever their kind.
        /// </summary>
        private void setColor()
        {
            if (pago)
                BackgroundColor = Color.LightGray;
            else
            {
                switch (tipo)
                {
                    case TipoItem.Receita:
                        BackgroundColor = Color.LightBlue;
                        break;
                    case TipoItem.Despesa:
                        BackgroundColor = Color.LightSalmon;
                        break;
                    case TipoItem.Saldo:
                        BackgroundColor = Color.LightGreen;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
