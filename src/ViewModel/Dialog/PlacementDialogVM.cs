/*
 * Exposes the telop alignment held in an AXAccessor as a view-model property; every set also marks
 * the telop as updated.
 */
using CyviVo.Accessor;

namespace CyviVo.ViewModel.Dialog {
    public class PlacementDialogVM : ViewModelBase {
        private AXAccessor ax;

        public PlacementDialogVM(AXAccessor ax) {
            this.ax = ax;
        }

        public int Alignment {
            set {
                ax.TelopAllignment = value;
                ax.TelopUpdated = true;
            }
            get {
                return ax.TelopAllignment;
            }
        }
    }
}
