/*
 * Describes an input control by a label and a kind, and its two subclasses set the kind in their
 * constructors to Combo or Edit, so callers need not set it.
 */
using System.Windows.Forms;

namespace Fenvato.SpeedList
{
    public enum ControlType
    {
        Combo,
        Edit
    }

    public class ControlItem
    {
        public string Label { get; set; }

        public ControlType ControlType { get; set; }
    }

    public class ComboControlItem : ControlItem
    {
        public ComboControlItem()
            : base()
        {
            ControlType = ControlType.Combo;
        }
    }

    public class EditControlItem : ControlItem
    {
        public EditControlItem()
            : base()
        {
            ControlType = ControlType.Edit;
        }
    }
}
