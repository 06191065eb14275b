using System.Windows.Forms;

namespace RallaTor.Controls
{
	/// <summary>
	/// Contenedor de controles de lista; Idioma traduce los controles que lleva dentro.
	/// </summary>
	public class LLAdvancedList : UserControl
	{
	}
}
