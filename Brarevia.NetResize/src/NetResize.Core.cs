using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Brarevia.NetResize.Dialogs;

namespace Brarevia.NetResize
{
    [ProvideProperty("ResizeControl", typeof(Control))]
    [ProvideProperty("ResizeChildren", typeof(Control))]
    [ProvideProperty("ResizeFont", typeof(Control))]
    [ProvideProperty("ResizeTextBoxMultiline", typeof(Control))]
    public partial class NetResize
    {
        #region Fields

        private Form m_ParentForm;
        private bool initialized;
        private bool parentFormReady;
        private bool layoutApplied;
        private bool formStateSaved;
        // True while the HandleDestroyed handler is attached to the parent form.
        private bool handleDestroyed;
        private bool enabled = true;
        private bool preventFlicker = true;
        private bool fitGridColumns = true;
        private bool gridColumnsReady;
        private bool hasDataGridView;
        private bool fontsScaled;
        private bool lockMinimumSize;
        private bool restoreSizeOnly;
        private ResizeModeEnum resizeMode = ResizeModeEnum.rmStandard;
        private int screenWidth;
        private float screenWidthRatio = 1.0f;
        private float heightRatio = 1.0f, widthRatio = 1.0f, minRatio = 1.0f;
        private float lastHeightRatio = 1.0f, lastWidthRatio = 1.0f, lastMinRatio = 1.0f;
        private int savedLeft, savedTop, savedWidth, savedHeight;
        private FormWindowState savedWindowState;
        private Rectangle originalClientRect;
        private Rectangle savedClientRect;
        private Dictionary<Control, ResizeControlInfo> controlStates = new Dictionary<Control, ResizeControlInfo>();
        private Dictionary<string, Font> fontCache = new Dictionary<string, Font>();
        // Controls given the composited style during an extended resize, to be cleared after it.
        private readonly List<Control> pendingStyleControls = new List<Control>();

        /// <summary>
        /// The per-control settings and what the control must get back: its original bounds and
        /// font.
        /// </summary>
        private sealed class ResizeControlInfo
        {
            public ResizeControlInfo(Control oControl)
            {
                OriginalControl = oControl;
            }

            public Control OriginalControl;
            public bool ResizeControl = true;
            public bool ResizeControlDefault = true;
            public bool ResizeChildren = true;
            public bool ResizeFont = true;
            public bool ResizeTextBoxMultiline;
            public bool Registered;
            public Rectangle OriginalBounds;
            public Font OriginalFont;
        }

        #endregion

        #region Constructors and events

        public NetResize()
        {
        }

        public NetResize(IContainer container) : this()
        {
            container.Add(this);
        }

        [Description("Raised before the controls of the form are resized")]
        [Category("NetResize")]
        public event BeforeFormResizeEventHandler BeforeFormResize;

        [Description("Raised when the resize of the controls starts, with the form's layout suspended")]
        [Category("NetResize")]
        public event BeforeFormResizingEventHandler BeforeFormResizing;

        [Description("Raised when the controls are resized, before the form's layout resumes")]
        [Category("NetResize")]
        public event AfterFormResizingEventHandler AfterFormResizing;

        [Description("Raised after the controls of the form are resized")]
        [Category("NetResize")]
        public event AfterFormResizeEventHandler AfterFormResize;

        #endregion

        #region ISupportInitialize, IExtenderProvider

        /// <summary>
        /// The designer sets the parent form and the per-control settings after this call; they
        /// are only stored until EndInit, so there is nothing to prepare.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Hooks the parent form: its Load prepares the resize, its Resize performs it and its
        /// HandleDestroyed releases what the component holds.
        /// </summary>
        public void EndInit()
        {
            if (m_ParentForm is object && !handleDestroyed && !DesignMode)
            {
                m_ParentForm.Load += OnParentFormLoad;
                m_ParentForm.Resize += OnParentFormResize;
                m_ParentForm.HandleDestroyed += OnFormHandleDestroyed;
                handleDestroyed = true;
            }
        }

        public bool CanExtend(object extendee)
        {
            return extendee is Control && !(extendee is Form);
        }

        private void OnParentFormLoad(object sender, EventArgs e)
        {
            parentFormReady = true;
            screenWidth = NativeMethods.GetScreenWidth();
            // InitializeParentForm resumes this layout once the form's own scaling is off.
            if (!initialized)
            {
                m_ParentForm.SuspendLayout();
            }
            InitializeParentForm(false, false);
        }

        private void OnParentFormResize(object sender, EventArgs e)
        {
            UpdateScaleFactor();
            PerformResize(false);
        }

        #endregion

        #region Controls

        private ResizeControlInfo GetControlData(Control oControl)
        {
            ResizeControlInfo controlData;
            if (!controlStates.TryGetValue(oControl, out controlData))
            {
                controlData = new ResizeControlInfo(oControl);
                controlStates.Add(oControl, controlData);
            }
            return controlData;
        }

        /// <summary>
        /// Children are resized unless ResizeChildren is off or they are parts of a composite
        /// control (grid scroll bars, up-down buttons).
        /// </summary>
        private bool HasResizableChildren(Control oControl)
        {
            return oControl.HasChildren && GetControlData(oControl).ResizeChildren
                && !(oControl is DataGridView || oControl is UpDownBase || oControl is TextBoxBase || oControl is ToolStrip);
        }

        /// <summary>
        /// Collects the controls to resize and records their original bounds and font (again, with
        /// bReset). A control with ResizeControl off is left out with its children
        /// (ExcludedResizeEnum.erAll); ResizeChildren off leaves out only its children
        /// (ExcludedResizeEnum.erChildren, through HasResizableChildren).
        /// </summary>
        private void RegisterControls(bool bReset, bool bResizeNow)
        {
            var oControlList = new List<Control>();
            foreach (Control oControl in m_ParentForm.Controls)
            {
                CollectResizableControls(oControlList, oControl, ExcludedResizeEnum.btInclude);
            }
            foreach (ResizeControlInfo controlData in controlStates.Values.ToList())
            {
                if (!controlData.ResizeControl)
                {
                    RemoveControlsRecursively(oControlList, controlData.OriginalControl);
                }
            }
            foreach (ResizeControlInfo controlData in controlStates.Values)
            {
                controlData.Registered = false;
            }
            foreach (Control oControl in oControlList)
            {
                var controlData = GetControlData(oControl);
                controlData.Registered = true;
                if (bReset || controlData.OriginalFont is null)
                {
                    controlData.OriginalBounds = oControl.Bounds;
                    controlData.OriginalFont = oControl.Font;
                }
            }
            CheckDataGridViews();
            if (bResizeNow)
            {
                PerformResize(true);
            }
        }

        private bool CanResize()
        {
            return m_ParentForm is object && initialized && parentFormReady && controlStates is object;
        }

        /// <summary>
        /// The client rectangle the ratios are measured on. One not saved yet (empty) stands for the
        /// form's current client area, as does the live one that an extended resize measures.
        /// </summary>
        private Rectangle GetFormClientRect(Form oForm, Rectangle oClientRect, bool bExtended)
        {
            if (oClientRect.IsEmpty || bExtended)
            {
                return oForm.ClientRectangle;
            }
            return oClientRect;
        }

        /// <summary>
        /// Scales the registered children of oParent from their original bounds: positions and sizes
        /// by the width and height ratios, fonts by the smaller ratio. The top call passes the
        /// form's original and current client rectangles, nested calls empty ones, as children are
        /// placed relative to their container.
        /// </summary>
        private void ResizeControls(Control oParent, float heightRatio, float widthRatio, float minRatio, Rectangle originalRect, Rectangle currentRect, bool bSuspendLayout, bool bCheckScrollbars)
        {
            if (bSuspendLayout)
            {
                oParent.SuspendLayout();
            }
            foreach (Control oControl in oParent.Controls)
            {
                ResizeControlInfo controlData;
                if (!controlStates.TryGetValue(oControl, out controlData) || !controlData.Registered)
                {
                    continue;
                }

                Rectangle oBounds = controlData.OriginalBounds;
                var oNewBounds = new Rectangle(currentRect.X + (int)Math.Round((oBounds.X - originalRect.X) * widthRatio),
                    currentRect.Y + (int)Math.Round((oBounds.Y - originalRect.Y) * heightRatio),
                    (int)Math.Round(oBounds.Width * widthRatio), (int)Math.Round(oBounds.Height * heightRatio));
                // A single-line text box takes the height of its font unless it may turn multiline.
                if (controlData.ResizeTextBoxMultiline && oControl is TextBox && !((TextBox)oControl).Multiline)
                {
                    ((TextBox)oControl).Multiline = true;
                }
                if (controlData.ResizeFont)
                {
                    Font oNewFont = CreateScaledFont(controlData.OriginalFont, (float)Math.Round(controlData.OriginalFont.Size * minRatio, 2));
                    if (oNewFont is object && !oNewFont.Equals(oControl.Font))
                    {
                        oControl.Font = oNewFont;
                        fontsScaled = true;
                    }
                    if (oControl is ToolStrip && lastMinRatio > 0)
                    {
                        ScaleToolStripFonts(oControl.Font, ((ToolStrip)oControl).Items, minRatio / lastMinRatio);
                    }
                }
                if (oControl.Bounds != oNewBounds)
                {
                    oControl.Bounds = oNewBounds;
                }
                if (resizeMode == ResizeModeEnum.rmExtended && m_ParentForm.Visible && SetCompositedStyle(oControl, true, true, false))
                {
                    pendingStyleControls.Add(oControl);
                }
                if (HasResizableChildren(oControl))
                {
                    ResizeControls(oControl, heightRatio, widthRatio, minRatio, Rectangle.Empty, Rectangle.Empty, true, bCheckScrollbars);
                }
                // New fonts change row heights, and with them the grid's scroll bars.
                if (fitGridColumns && oControl is DataGridView)
                {
                    ResizeDataGridColumns((DataGridView)oControl, true, bCheckScrollbars || fontsScaled);
                    gridColumnsReady = true;
                }
            }
            if (bSuspendLayout)
            {
                oParent.ResumeLayout();
            }
        }

        /// <summary>
        /// Puts a registered control, and its registered children, back to the original layout.
        /// </summary>
        private void ApplyControlLayout(Control oControl)
        {
            ResizeControlInfo controlData;
            if (controlStates.TryGetValue(oControl, out controlData) && controlData.Registered)
            {
                oControl.Bounds = controlData.OriginalBounds;
                if (controlData.ResizeFont)
                {
                    oControl.Font = controlData.OriginalFont;
                }
                foreach (Control oChildControl in oControl.Controls)
                {
                    ApplyControlLayout(oChildControl);
                }
                if (fitGridColumns && oControl is DataGridView)
                {
                    ResizeDataGridColumns((DataGridView)oControl, true, true);
                }
            }
        }

        /// <summary>
        /// Takes back what the component set on the controls: with bFonts no control or tool strip
        /// item keeps a cached font (they are disposed next), with bHandlers no handle-created
        /// handler stays attached.
        /// </summary>
        private void ResetControlValue(bool bFonts, bool bHandlers)
        {
            foreach (ResizeControlInfo controlData in controlStates.Values)
            {
                Control oControl = controlData.OriginalControl;
                if (bFonts && controlData.OriginalFont is object && fontCache.ContainsValue(oControl.Font))
                {
                    oControl.Font = controlData.OriginalFont;
                }
                if (bFonts && oControl is ToolStrip)
                {
                    ReleaseCachedFonts(((ToolStrip)oControl).Items);
                }
                if (bHandlers)
                {
                    oControl.HandleCreated -= OnControlHandleCreated;
                }
            }
        }

        /// <summary>
        /// Gives the tool strip items, and the items of their drop-downs, that use a cached font a
        /// copy of their own.
        /// </summary>
        private void ReleaseCachedFonts(ToolStripItemCollection oItems)
        {
            foreach (ToolStripItem oItem in oItems)
            {
                if (fontCache.ContainsValue(oItem.Font))
                {
                    oItem.Font = (Font)oItem.Font.Clone();
                }
                if (oItem is ToolStripDropDownItem)
                {
                    ReleaseCachedFonts(((ToolStripDropDownItem)oItem).DropDownItems);
                }
            }
        }

        /// <summary>
        /// A font like oFont at newSize, shared through the font cache; null for a size of zero or
        /// less.
        /// </summary>
        private Font CreateScaledFont(Font oFont, float newSize)
        {
            if (newSize <= 0)
            {
                return null;
            }
            if (newSize == oFont.Size)
            {
                return oFont;
            }
            string sKey = oFont.Name + "|" + newSize + "|" + oFont.Style + "|" + oFont.Unit;
            Font oScaledFont;
            if (!fontCache.TryGetValue(sKey, out oScaledFont))
            {
                oScaledFont = new Font(oFont.FontFamily, newSize, oFont.Style, oFont.Unit, oFont.GdiCharSet, oFont.GdiVerticalFont);
                fontCache.Add(sKey, oScaledFont);
            }
            return oScaledFont;
        }

        private object GetPropertyValue(object oObject, string sPropertyName)
        {
            return Versioned.CallByName(oObject, sPropertyName, CallType.Get);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets the form whose controls are resized.
        /// </summary>
        [Description("Gets/Sets the form whose controls are resized.")]
        [Category("NetResize")]
        public Form ParentForm
        {
            get
            {
                return m_ParentForm;
            }

            set
            {
                m_ParentForm = value;
            }
        }

        /// <summary>
        /// Gets/Sets if the controls follow the size of the form.
        /// </summary>
        [DefaultValue(true)]
        [Description("Gets/Sets if the controls follow the size of the form.")]
        [Category("NetResize")]
        public bool Enabled
        {
            get
            {
                return enabled;
            }

            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Gets/Sets the resizing method.
        /// </summary>
        [DefaultValue(ResizeModeEnum.rmStandard)]
        [Description("Gets/Sets the resizing method.")]
        [Category("NetResize")]
        public ResizeModeEnum ResizeMode
        {
            get
            {
                return resizeMode;
            }

            set
            {
                resizeMode = value;
            }
        }

        /// <summary>
        /// Gets/Sets if drawing of the form is suspended while it is resized (advanced and extended modes).
        /// </summary>
        [DefaultValue(true)]
        [Description("Gets/Sets if drawing of the form is suspended while it is resized (advanced and extended modes).")]
        [Category("NetResize")]
        public bool PreventFlicker
        {
            get
            {
                return preventFlicker;
            }

            set
            {
                preventFlicker = value;
            }
        }

        /// <summary>
        /// Gets/Sets if the columns of DataGridView controls are fitted to the grid width.
        /// </summary>
        [DefaultValue(true)]
        [Description("Gets/Sets if the columns of DataGridView controls are fitted to the grid width.")]
        [Category("NetResize")]
        public bool FitGridColumns
        {
            get
            {
                return fitGridColumns;
            }

            set
            {
                fitGridColumns = value;
            }
        }

        /// <summary>
        /// Gets/Sets if the form cannot be made smaller than its saved size.
        /// </summary>
        [DefaultValue(false)]
        [Description("Gets/Sets if the form cannot be made smaller than its saved size.")]
        [Category("NetResize")]
        public bool LockMinimumSize
        {
            get
            {
                return lockMinimumSize;
            }

            set
            {
                lockMinimumSize = value;
            }
        }

        [DefaultValue(true)]
        [Description("Gets if the control is resized with the form")]
        [Category("NetResize")]
        public bool GetResizeControl(Control oControl)
        {
            return GetControlData(oControl).ResizeControl;
        }

        [DefaultValue(true)]
        [Description("Gets if the children of the control are resized with the form")]
        [Category("NetResize")]
        public bool GetResizeChildren(Control oControl)
        {
            return GetControlData(oControl).ResizeChildren;
        }

        [DefaultValue(true)]
        [Description("Gets if the font of the control is scaled with the form")]
        [Category("NetResize")]
        public bool GetResizeFont(Control oControl)
        {
            return GetControlData(oControl).ResizeFont;
        }

        [DefaultValue(false)]
        [Description("Gets if a single-line text box may turn multiline so that its height follows the form")]
        [Category("NetResize")]
        public bool GetResizeTextBoxMultiline(Control oTextBox)
        {
            return GetControlData(oTextBox).ResizeTextBoxMultiline;
        }

        #endregion

        #region Restore

        /// <summary>
        /// Puts the form back to its saved size, and to its saved place unless RestoreSizeOnly.
        /// </summary>
        [Description("Puts the form back to its saved size, and to its saved place unless RestoreSizeOnly")]
        public void FormRestore()
        {
            if (CanResize())
            {
                var oParentForm = m_ParentForm;
                oParentForm.WindowState = FormWindowState.Normal;
                if (!restoreSizeOnly)
                {
                    oParentForm.Location = new Point(savedLeft, savedTop);
                }
                oParentForm.Size = new Size(savedWidth, savedHeight);
                oParentForm.WindowState = savedWindowState;
                oParentForm = null;
            }
        }

        /// <summary>
        /// Puts the form back as FormRestore does, and its controls back to their saved layout.
        /// </summary>
        [Description("Puts the form back as FormRestore does, and its controls back to their saved layout")]
        public void LayoutRestore()
        {
            if (CanResize())
            {
                FormRestore();
                InitializeParentForm(true, true);
            }
        }

        #endregion

        /// <summary>
        /// Shows the component's about box.
        /// </summary>
        [Description("Shows the component's about box")]
        public void ShowAbout()
        {
            using (var oAboutBox = new AboutBox())
            {
                oAboutBox.ShowDialog();
            }
        }
    }
}
