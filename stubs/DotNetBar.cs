/*
 * Stand-in for the DevComponents DotNetBar controls that AdminUI lays out: thin subclasses of the
 * Windows Forms panel, so the admin page shows in a real window. Style and colour-scheme values
 * are kept but not drawn, except the panels' first back colour.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public enum eBorderSide { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }
    public enum eBorderType { None, SingleLine }
    public enum eColorSchemePart { None, PanelBorder, PanelText }
    public enum eDotNetBarStyle { Office2007 }
    public enum eTabLayoutType { FixedWithNavigationBox }
    public enum eTabStripStyle { Office2007Document }

    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class ElementStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public int GradientAngle { get; set; }
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; }
    }

    public class BackgroundColorBlend
    {
        public BackgroundColorBlend(Color color, float position) { Color = color; Position = position; }
        public Color Color { get; }
        public float Position { get; }
    }

    public class TabColorScheme
    {
        public Color TabBackground { get; set; }
        public Color TabBackground2 { get; set; }
        public Color TabBorder { get; set; }
        public Color TabItemBackground2 { get; set; }
        public Color TabItemBorderDark { get; set; }
        public Color TabItemHotBackground2 { get; set; }
        public Color TabItemSelectedBackground { get; set; }
        public Color TabItemSelectedBackground2 { get; set; }
        public Color TabItemSelectedText { get; set; }
        public Color TabPanelBackground { get; set; }
        public Color TabPanelBackground2 { get; set; }
        public List<BackgroundColorBlend> TabItemBackgroundColorBlend { get; } = new List<BackgroundColorBlend>();
        public List<BackgroundColorBlend> TabItemHotBackgroundColorBlend { get; } = new List<BackgroundColorBlend>();
    }

    public class PanelEx : System.Windows.Forms.Panel
    {
        public Color CanvasColor { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            if (!Style.BackColor1.Color.IsEmpty) BackColor = Style.BackColor1.Color;
            base.OnPaintBackground(e);
        }
    }

    public class TabControlPanel : PanelEx
    {
        public TabControlPanel() { Dock = System.Windows.Forms.DockStyle.Fill; }
        public TabItem TabItem { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public bool UseCustomStyle { get; set; }
    }

    public class TabItem : Component
    {
        public TabItem(IContainer container) { container?.Add(this); }
        public System.Windows.Forms.Control AttachedControl { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }

    /// <summary>Shows the panel of the selected tab and hides the others.</summary>
    public class TabControl : System.Windows.Forms.Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { SelectedTabIndex = _selectedTabIndex; }

        private int _selectedTabIndex;
        public List<TabItem> Tabs { get; } = new List<TabItem>();
        public TabColorScheme ColorScheme { get; } = new TabColorScheme();
        public bool CanReorderTabs { get; set; }
        public Font SelectedTabFont { get; set; }
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }
        /// <summary>
        /// Unlike DotNetBar's TabControl, this stub draws no tab strip, so a user cannot click to
        /// change tabs. Setting the index only shows the attached control of the matching tab and
        /// hides the others, and any value is accepted.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                _selectedTabIndex = value;
                for (int i = 0; i < Tabs.Count; i++)
                    if (Tabs[i].AttachedControl != null) Tabs[i].AttachedControl.Visible = i == value;
            }
        }
    }
}
