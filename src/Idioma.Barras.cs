/*
 * Replaces visible texts with their traduccion. The overloads that take a form and a bar translate
 * the form first, then each BarItem of the bar. Nested layout groups and vertical-grid rows are
 * handled recursively.
 */
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraBars;
using RallaTor.Controls;

namespace RallaTor.GUI
{
    /// <summary>
    /// Segunda mitad de Idioma: barras de herramientas, los pares formulario-barra, los grupos de
    /// un LayoutControl y las filas de un VGridControl.
    /// </summary>
    public partial class Idioma
    {
        public void Traducir(BarManager barra)
        {
            foreach (BarItem item in barra.Items)
            {
                item.Caption = traduccion(item.Caption);
                item.Hint = traduccion(item.Hint);
            }
        }

        /// <summary>
        /// LLToolbar derives from BarManager, so Traducir(toolbar) uses the BarManager overload and
        /// translates its buttons' Caption and Hint.
        /// </summary>
        public void Traducir(Form form, LLToolbar toolbar)
        {
            Traducir(form);
            Traducir(toolbar);
        }

        public void Traducir(UserControl form, LLToolbar toolbar)
        {
            Traducir(form);
            Traducir(toolbar);
        }

        public void Traducir(Form form, BarManager manager)
        {
            Traducir(form);
            Traducir(manager);
        }

        /// <summary>
        /// Groups are items themselves, so a nested group gets its own text translated before its
        /// children are visited.
        /// </summary>
        void LayoutControl(DevExpress.XtraLayout.LayoutControlGroup grupo)
        {
            foreach (DevExpress.XtraLayout.BaseLayoutItem item in grupo.Items)
            {
                item.Text = traduccion(item.Text);
                if (item is DevExpress.XtraLayout.LayoutControlGroup)
                    LayoutControl((DevExpress.XtraLayout.LayoutControlGroup)item);
            }
        }

        void VGridControl(DevExpress.XtraVerticalGrid.VGridControl grid)
        {
            Filas(grid.Rows);
        }

        /// <summary>
        /// Takes IEnumerable so that grid.Rows and each ChildRows both fit. The recursion reaches
        /// every depth of nested rows.
        /// </summary>
        void Filas(IEnumerable filas)
        {
            foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow fila in filas)
            {
                fila.Properties.Caption = traduccion(fila.Properties.Caption);
                Filas(fila.ChildRows);
            }
        }
    }
}
