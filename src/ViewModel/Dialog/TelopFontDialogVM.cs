/*
 * Dialog view model that writes telop font and colour settings to the accessor it is given. Every
 * setter marks TelopUpdated so the change can be detected. Nothing in this view model raises
 * PropertyChanged.
 */
using CyviVo.Accessor;
using CyviVo.ViewModel.Console;
using System.Windows.Media;

namespace CyviVo.ViewModel.Dialog
{
  public class TelopFontDialogVM : ViewModelBase
  {
    public AXAccessor ax;

    public string FontName	{
			get	{
				return ax.TelopFont;
			}
			set	{
			  ax.TelopFont = value;
        update();
			}
}
		public int FontSize	{
			get	{
				return ax.TelopSize;
			}
			set	{
			  ax.TelopSize = value;
        update();
			}
}
		public bool FontBold	{
			get	{
				return ax.TelopBold;
			}
			set	{
			  ax.TelopBold = value;
        update();
			}
}
    public bool FontItalic
		{
			get	{
				return ax.TelopItalic;
			}
			set	{
			  ax.TelopItalic = value;
        update();
			}
		}

    public Color Color0
    {
      get
      {
        return ax.TelopColor0;
      }
      set
      {
        ax.TelopColor0 = value;
        update();
      }
    }
    public Color Color1
    {
      get
      {
        return ax.TelopColor1;
      }
      set
      {
        ax.TelopColor1 = value;
        update();
      }
    }

		public double FontOutlineSize
		{
			get {
				return ax.TelopOutlineSize;
			}
			set	{
			  // The outline width is narrowed to float when stored, so the value read back may
			  // differ slightly from the double that was set.
			  ax.TelopOutlineSize = (float)value;
        update();
      }
		}

    /// <summary>
    /// Only sets the flag and never clears it; resetting it is left to whatever reads it.
    /// </summary>
    private void update()
    {
      ax.TelopUpdated = true;
    }

    public TelopFontDialogVM(AXAccessor ax)
    {
      this.ax = ax;
    }


  }
}
