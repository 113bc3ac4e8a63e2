/*
 * Wraps one menu entry so that it can build both a ToolStripItem for strip menus and a classic
 * MenuItem for context menus, each created on first request and then cached. The Checked, Visible,
 * Enabled and Text setters write through to whichever of the two has already been built. Shortcut,
 * alignment and image settings are copied only when an item is built. Child entries in Items are
 * built recursively along with their parent. MenuItemSeparator switches building to separator
 * items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    public class MenuItemAdapter
    {
        private string text;
        private readonly Image image;
        private readonly EventHandler onClick;
        /// <summary>
        /// Protected so the separator subclass can set it in its constructor; it is read only when
        /// an item is first built, so it must be set before either Get method runs.
        /// </summary>
        protected bool isSeparator = false;
        /// <summary>
        /// Cached results of GetToolStripItem and GetMenuItem. They stay null until requested,
        /// which is why every setter checks them before writing through.
        /// </summary>
        private ToolStripItem toolStripItem;
        private MenuItem menuItem;
        /// <summary>
        /// Children are read only when the parent item is built, so entries added afterwards never
        /// reach an existing ToolStripItem or MenuItem.
        /// </summary>
        private readonly List<MenuItemAdapter> items = new List<MenuItemAdapter>();
        private bool visible = true;
        private bool enabled = true;
        private bool @checked;

        public MenuItemAdapter(string text, Image image, EventHandler onClick)
        {
            this.text = text;
            this.image = image;
            this.onClick = onClick;

            // Defaults for the layout settings that the other constructors rely on, since they all
            // chain to this one.
            Alignment = ToolStripItemAlignment.Left;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public MenuItemAdapter(string text)
            : this(text, null, null)
        {
        }

        public MenuItemAdapter(string text, Image image)
            : this(text, image, null)
        {
        }

        /// <summary>
        /// An image-only entry starts with empty text rather than null.
        /// </summary>
        public MenuItemAdapter(Image image)
            : this("", image)
        {
        }

        public List<MenuItemAdapter> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Caption for the classic MenuItem only; when null, GetMenuItem falls back to Text.
        /// </summary>
        public string ContextMenuText { get; set; }

        public Keys ShortcutKeys { get; set; }

        public bool Checked
        {
            get
            {
                return @checked;
            }

            set
            {
                // Writes happen only on a real change, so setting the current value never touches
                // the built items.
                if (value != @checked)
                {
                    @checked = value;
                    if (toolStripItem != null)
                    {
                        ((ToolStripMenuItem)toolStripItem).Checked = value;
                    }

                    if (menuItem != null)
                    {
                        menuItem.Checked = value;
                    }
                }
            }
        }

        public string ShortcutKeyDisplayString { get; set; }

        public ToolStripItemAlignment Alignment { get; set; }

        public ContentAlignment ImageAlign { get; set; }

        public TextImageRelation TextImageRelation { get; set; }

        public bool Visible
        {
            get
            {
                return visible;
            }

            set
            {
                if (value != visible)
                {
                    visible = value;
                    if (toolStripItem != null)
                    {
                        toolStripItem.Visible = value;
                    }

                    if (menuItem != null)
                    {
                        menuItem.Visible = value;
                    }
                }
            }
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }

            set
            {
                if (value != enabled)
                {
                    enabled = value;
                    if (toolStripItem != null)
                    {
                        toolStripItem.Enabled = value;
                    }


                    if (menuItem != null)
                    {
                        menuItem.Enabled = value;
                    }
                }
            }
        }

        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                if (value != text)
                {
                    text = value;

                    if (toolStripItem != null)
                    {
                        toolStripItem.Text = value;
                    }

                    if (menuItem != null)
                    {
                        menuItem.Text = value;
                    }
                }
            }
        }

        public object Tag { get; set; }

        /// <summary>
        /// The first call builds the item and every later call returns that same instance. Changes
        /// to shortcut or alignment made after that first call are not applied.
        /// </summary>
        public ToolStripItem GetToolStripItem()
        {
            if (toolStripItem == null)
            {
                if (isSeparator)
                {
                    toolStripItem = new ToolStripSeparator
                    {
                        Visible = Visible,
                        Enabled = Enabled,
                        Alignment = Alignment,
                        ImageAlign = ImageAlign,
                    };
                }
                else
                {
                    var item = new ToolStripMenuItem(Text, image, onClick)
                    {
                        ShortcutKeys = ShortcutKeys,
                        Checked = Checked,
                        Visible = Visible,
                        Enabled = Enabled,
                        ShortcutKeyDisplayString = ShortcutKeyDisplayString,
                        Alignment = Alignment,
                        ImageAlign = ImageAlign,
                    };
                    // Builds children depth first; each child caches its own item, so repeated
                    // calls reuse the same child instances.
                    var items = Items.Select(x => x.GetToolStripItem()).ToArray();
                    item.DropDownItems.AddRange(items);
                    toolStripItem = item;
                }
            }

            return toolStripItem;
        }

        public MenuItem GetMenuItem()
        {
            if (menuItem == null)
            {
                if (isSeparator)
                {
                    // A MenuItem whose caption is a single dash is drawn by WinForms as a
                    // separator line.
                    menuItem = new MenuItem("-");
                }
                else
                {
                    // ContextMenuText lets the context menu show a different caption from the
                    // strip menu, for example a longer one.
                    var contextMenuText = ContextMenuText ?? Text;
                    var item = new MenuItem(contextMenuText, onClick)
                    {
                        Checked = Checked,
                        Visible = Visible,
                        Enabled = Enabled,
                    };
                    var items = Items.Select(x => x.GetMenuItem()).ToArray();
                    item.MenuItems.AddRange(items);
                    menuItem = item;
                }
            }

            return menuItem;
        }

        public override string ToString()
        {
            // Makes the entry show its caption wherever it is converted to a string.
            return Text;
        }
    }

    public class MenuItemSeparator : MenuItemAdapter
    {
        public MenuItemSeparator() : base("", null, null)
        {
            // Set here so that both Get methods take the separator branch on their first call.
            isSeparator = true;
        }
    }
}
