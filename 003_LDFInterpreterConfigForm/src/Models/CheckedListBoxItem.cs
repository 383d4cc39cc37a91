/*
 * Pairs a name with a checked flag; ToString shows the name followed by X when checked or - when
 * not.
 */
namespace LDFInterpreterConfigForm.Models
{
    class CheckedListBoxItem
    {
        public bool IsChecked { get; set; }
        public string Name { get; set; }

        public CheckedListBoxItem(string name, bool state = false)
        {
            Name = name;
            IsChecked = state;
        }

        public override string ToString()
        {
            return Name + " " + (IsChecked ? "X" : "-");
        }
    }
}
