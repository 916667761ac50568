/*
 * Pairs an AddInProperty with a checked flag as a plain mutable holder; neither property raises
 * change notification, so bindings do not see values changed later in code.
 */
namespace MetaVideoEditorEvolved.ViewModel
{
    using Engine.Entity;

    public class AddInPropertyChecked
    {
        private AddInProperty name;
        private bool isChecked;
        public AddInProperty Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public bool IsChecked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; }
        }

        public AddInPropertyChecked() { }
    }
}
