// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's copy is a skeleton that
// throws): the elements a chart is made of — areas with their axes, series bound to table
// columns, titles and legends — and the collections that hold them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Column = 10,
        Bar = 7,
        Doughnut = 18,
    }

    public enum ChartColorPalette
    {
        None = 0,
        EarthTones = 6,
        SeaGreen = 11,
        BrightPastel = 12,
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    public class Axis
    {
        public Grid MajorGrid { get; } = new Grid();

        /// <summary>When false the category labels keep their size and are cut to fit.</summary>
        public bool IsLabelAutoFit { get; set; } = true;
    }

    public class ChartArea
    {
        public string Name { get; set; }

        public Axis AxisX { get; } = new Axis();

        public Axis AxisY { get; } = new Axis();
    }

    public class Title
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    /// <summary>One point of a series: the category label and its value.</summary>
    internal class Ponto
    {
        public string X;
        public double Y;
    }

    public class Series
    {
        internal readonly List<Ponto> pontos = new List<Ponto>();

        public string Name { get; set; }

        public string ChartArea { get; set; }

        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;

        /// <summary>Name of the legend that lists this series (or, for a doughnut, its points).</summary>
        public string Legend { get; set; }

        /// <summary>Column of the bound table holding the category of each point.</summary>
        public string XValueMember { get; set; }

        /// <summary>Column(s) of the bound table holding the value; the first is drawn.</summary>
        public string YValueMembers { get; set; }

        public bool IsValueShownAsLabel { get; set; }

        /// <summary>.NET format string of the value labels ("C2" = currency).</summary>
        public string LabelFormat { get; set; }

        internal string rotulo(double valor)
        {
            return String.IsNullOrEmpty(LabelFormat) ? valor.ToString("#,##0.##") : valor.ToString(LabelFormat);
        }
    }

    /// <summary>A chart's list of elements; any change redraws the chart.</summary>
    public class ChartElementCollection<T> : Collection<T>
    {
        private readonly Chart chart;

        internal ChartElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        internal T FindByName(string name)
        {
            foreach (T item in this)
            {
                if (String.Equals(nome(item), name))
                    return item;
            }
            return default(T);
        }

        private static string nome(T item)
        {
            return (item as ChartArea)?.Name ?? (item as Series)?.Name ?? (item as Title)?.Name ?? (item as Legend)?.Name;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            chart.Invalidate();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            chart.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            chart.Invalidate();
        }
    }

    public class ChartAreaCollection : ChartElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart) { }
    }

    public class SeriesCollection : ChartElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart) { }
    }

    public class TitleCollection : ChartElementCollection<Title>
    {
        internal TitleCollection(Chart chart) : base(chart) { }
    }

    public class LegendCollection : ChartElementCollection<Legend>
    {
        internal LegendCollection(Chart chart) : base(chart) { }
    }
}
