using System.Windows.Forms;

namespace Mars.Common.Wizard
{
    public partial class TextViewForm : Form
    {
        /// <summary>
        /// Only builds the designer layout; no behaviour is added here.
        /// </summary>
        public TextViewForm()
        {
            InitializeComponent();
        }
    }
}
