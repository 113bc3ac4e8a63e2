/*
 * A fixed dialog that shows text read-only and closes from its button.
 */
using System.Windows.Forms;

namespace Mars.Common.Wizard
{
    public partial class TextViewForm : Form
    {
        public TextViewForm()
        {
            InitializeComponent();
            btnClose.Click += (s, e) => Close();
        }

        /// <summary>
        /// Chains to the default constructor, so the text box exists before its text is set.
        /// </summary>
        public TextViewForm(string text) : this()
        {
            txtText.Text = text;
        }
    }
}
