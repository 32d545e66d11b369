// Stand-in for the ObjectListView library (BrightIdeasSoftware): a tree shown as an indented list.
// Objects are the roots; the branches come from CanExpandGetter and ChildrenGetter.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class TreeListView : ObjectListView
    {
        public delegate bool CanExpandGetterDelegate(object model);
        public delegate IEnumerable ChildrenGetterDelegate(object model);

        private const int RECUO = 16;

        private List<object> raizes = new List<object>();
        private readonly HashSet<object> expandidos = new HashSet<object>();
        private readonly Dictionary<object, int> niveis = new Dictionary<object, int>();

        public CanExpandGetterDelegate CanExpandGetter { get; set; }
        public ChildrenGetterDelegate ChildrenGetter { get; set; }

        /// <summary>
        /// The roots of the tree.
        /// </summary>
        public override IEnumerable Objects
        {
            get { return new List<object>(raizes); }
        }

        public override void SetObjects(IEnumerable objects)
        {
            raizes = objects == null ? new List<object>() : objects.Cast<object>().ToList();
            expandidos.Clear();
            reconstroi();
        }

        public override void AddObjects(ICollection modelObjects)
        {
            if (modelObjects == null)
                return;
            raizes.AddRange(modelObjects.Cast<object>());
            reconstroi();
        }

        /// <summary>
        /// Opens every branch at every level.
        /// </summary>
        public void ExpandAll()
        {
            foreach (object raiz in raizes)
                expande(raiz);
            reconstroi();
        }

        private void expande(object modelo)
        {
            if (!podeExpandir(modelo))
                return;
            expandidos.Add(modelo);
            foreach (object filho in filhos(modelo))
                expande(filho);
        }

        private bool podeExpandir(object modelo)
        {
            return CanExpandGetter != null && CanExpandGetter(modelo);
        }

        /// <summary>
        /// ChildrenGetter is called again on every rebuild and every expansion, whereas the library
        /// fetches a branch's children once and keeps them until the object is refreshed.
        /// </summary>
        private IEnumerable<object> filhos(object modelo)
        {
            IEnumerable lista = ChildrenGetter == null ? null : ChildrenGetter(modelo);
            return lista == null ? Enumerable.Empty<object>() : lista.Cast<object>();
        }

        /// <summary>
        /// Rows are the roots with, under each open branch, its children one level deeper. The
        /// selected model stays selected while its row is shown.
        /// </summary>
        private void reconstroi()
        {
            object selecionado = SelectedObject;
            List<object> linhas = new List<object>();
            niveis.Clear();
            foreach (object raiz in raizes)
                adiciona(raiz, 0, linhas);
            mostraLinhas(linhas);
            if (selecionado != null)
                SelectedObject = selecionado;
        }

        private void adiciona(object modelo, int nivel, List<object> linhas)
        {
            linhas.Add(modelo);
            niveis[modelo] = nivel;
            if (expandidos.Contains(modelo) && podeExpandir(modelo))
                foreach (object filho in filhos(modelo))
                    adiciona(filho, nivel + 1, linhas);
        }

        private int nivelDe(object modelo)
        {
            int nivel;
            return modelo != null && niveis.TryGetValue(modelo, out nivel) ? nivel : 0;
        }

        private static Rectangle caixaDoSinal(Rectangle area, int nivel)
        {
            return new Rectangle(area.X + nivel * RECUO + 3, area.Y + (area.Height - 9) / 2, 9, 9);
        }

        /// <summary>
        /// The first column is indented by level, with a box showing - or + for a branch.
        /// </summary>
        protected override Rectangle desenhaAntesDoTexto(Graphics g, OLVListItem item, int coluna, Rectangle area, Color frente)
        {
            if (coluna != 0)
                return area;

            int nivel = nivelDe(item.RowObject);
            if (podeExpandir(item.RowObject))
            {
                Rectangle caixa = caixaDoSinal(area, nivel);
                using (Pen p = new Pen(frente))
                {
                    g.DrawRectangle(p, caixa);
                    int meio = caixa.Y + caixa.Height / 2;
                    g.DrawLine(p, caixa.X + 2, meio, caixa.Right - 2, meio);
                    if (!expandidos.Contains(item.RowObject))
                    {
                        int centro = caixa.X + caixa.Width / 2;
                        g.DrawLine(p, centro, caixa.Y + 2, centro, caixa.Bottom - 2);
                    }
                }
            }
            int recuo = (nivel + 1) * RECUO;
            return new Rectangle(area.X + recuo, area.Y, area.Width - recuo, area.Height);
        }

        /// <summary>
        /// A click on a branch's box opens or closes it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Opening or closing a branch here raises no Expanding, Expanded, Collapsing or
            // Collapsed event, and only a mouse click toggles it, whereas the library also opens
            // and closes branches with the left and right arrow keys.
            ListViewHitTestInfo hit = HitTest(e.Location);
            OLVListItem item = hit.Item as OLVListItem;
            if (item != null && podeExpandir(item.RowObject))
            {
                int linha = indiceDe(item.RowObject);
                Rectangle celula = limitesCelula(linha, 0);
                OLVColumn coluna = Columns.Count > 0 ? Columns[0] as OLVColumn : null;
                if (coluna != null && coluna.CellPadding.HasValue)
                    celula.X += coluna.CellPadding.Value.X;
                Rectangle caixa = caixaDoSinal(celula, nivelDe(item.RowObject));
                caixa.Inflate(3, 3);
                if (caixa.Contains(e.Location))
                {
                    if (!expandidos.Remove(item.RowObject))
                        expandidos.Add(item.RowObject);
                    reconstroi();
                    return;
                }
            }
            base.OnMouseDown(e);
        }
    }
}
