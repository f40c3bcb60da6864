/*
 * Scales the controls of a parent form in proportion to how far its client area has grown or
 * shrunk from a saved original. InitializeParentForm registers the controls, switches off the
 * form's own auto-scaling and records its bounds through SaveFormState, which also resets the
 * shared ratio fields to 1.0. PerformResize later compares the current client rectangle with that
 * original, and when the height, width or minimum ratio changes it raises the before and after
 * events around ResizeControls. ResizeDataGridColumns stretches visible grid columns to the usable
 * grid width, the two list methods add or remove control subtrees, and the property-path and
 * tool-strip helpers set nested properties and scale item fonts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using Brarevia.NetResize.Dialogs;

namespace Brarevia.NetResize
{
    public partial class NetResize : System.ComponentModel.Component, System.ComponentModel.ISupportInitialize, System.ComponentModel.IExtenderProvider
    {

        #region Layout/resize methods

        /// <summary>
        /// Fits the visible columns of a grid to its usable client width, either by giving a lone
        /// column the whole width or by scaling every visible column by one factor. bSuspendLayout
        /// wraps the work in SuspendLayout/ResumeLayout, and bCheckScrollbars allows one more pass
        /// when this pass changed scrollbar visibility, since a shown or hidden vertical scrollbar
        /// changes the usable width.
        /// </summary>
        private void ResizeDataGridColumns(DataGridView oDataGrid, bool bSuspendLayout, bool bCheckScrollbars)
        {
            // Nothing is done when the grid has no visible columns, so the proportional branch
            // below never divides by a zero width sum from an empty grid. The visible columns are
            // counted one by one, as Mono's GetColumnCount answers 0 whatever the state.
            var loopTo = oDataGrid.Columns.Cast<DataGridViewColumn>().Count(c => c.Visible);
            if (loopTo != 0)
            {
                HScrollBar hScrollBar = null;
                VScrollBar vScrollBar = null;
                // The grid's own scrollbars are found among its child controls; the loop stops as
                // soon as both kinds have been found, and either variable stays null if the grid
                // has no such child.
                foreach (Control oControl in oDataGrid.Controls)
                {
                    if (oControl is HScrollBar)
                    {
                        hScrollBar = (HScrollBar)oControl;
                        if (vScrollBar is object)
                        {
                            break;
                        }
                    }
                    else if (oControl is VScrollBar)
                    {
                        vScrollBar = (VScrollBar)oControl;
                        if (hScrollBar is object)
                        {
                            break;
                        }
                    }
                }
                // Visibility is captured before the widths change so it can be compared
                // afterwards; a missing scrollbar counts as hidden.
                bool bHscrollVisibleBefore = hScrollBar is object ? hScrollBar.Visible : false;
                bool bVscrollVisibleBefore = vScrollBar is object ? vScrollBar.Visible : false;
                // Usable width is the client width less the row header width and one border on
                // each side, less the vertical scrollbar when it is showing. Example: client 500,
                // row headers 41, border width 1 and a shown 17-pixel scrollbar give 500 - 41 - 2
                // - 17 = 440.
                int columnWidthSum = oDataGrid.ClientSize.Width - oDataGrid.RowHeadersWidth - SystemInformation.BorderSize.Width * 2;
                if (vScrollBar is object)
                {
                    if (vScrollBar.Visible)
                    {
                        columnWidthSum = columnWidthSum - vScrollBar.Width;
                    }
                }
                if (bSuspendLayout)
                {
                    oDataGrid.SuspendLayout();
                }
                // With a single visible column that column takes the whole usable width, so no
                // scale factor is needed.
                if (loopTo == 1)
                {
                    // single
                    DataGridViewColumn oColumn = oDataGrid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
                    if (oColumn is object)
                    {
                        oColumn.Width = columnWidthSum;
                    }
                }
                else
                {
                    // more columns
                    var visibleColIndexes = new HashSet<int>();
                    // The indexes of the visible columns and their summed current width are
                    // gathered first; that sum is the base the scale factor is taken against.
                    int widthSum = 0;
                    int loopTo1 = oDataGrid.Columns.Count - 1;
                    for (int i = 0; i <= loopTo1; i++)
                    {
                        if (oDataGrid.Columns[i].Visible)
                        {
                            bool bAdded = visibleColIndexes.Add(i);
                            widthSum = widthSum + oDataGrid.Columns[i].Width;
                        }
                    }
                    var newWidthSum = 0;
                    // Each visible column is scaled by usable width over current total and
                    // rounded, so rounding can leave the total a few pixels off. Example: three
                    // columns of 100 with 440 usable give a factor of about 1.4667, three widths
                    // of 147 and a total of 441.
                    float multiplier = (float)(columnWidthSum / (double)widthSum);
                    int lastWidthIndex = -1;
                    foreach (int colIndex in visibleColIndexes)
                    {
                        int newWidth = (int)Math.Round(oDataGrid.Columns[colIndex].Width * multiplier);
                        oDataGrid.Columns[colIndex].Width = newWidth;
                        lastWidthIndex = colIndex;
                        newWidthSum = newWidthSum + newWidth;
                    }
                    // Any rounding gap is added to the last column resized in the loop, unless
                    // that would leave it zero or negative wide; in the example that column drops
                    // from 147 to 146, so the total becomes exactly 440.
                    if (lastWidthIndex != -1 && newWidthSum != columnWidthSum)
                    {
                        int newWidthRest = columnWidthSum - newWidthSum;
                        if (oDataGrid.Columns[lastWidthIndex].Width + newWidthRest > 0)
                        {
                            oDataGrid.Columns[lastWidthIndex].Width += newWidthRest;
                        }
                    }
                }

                // check if any scrollbar visibility has been changed, force another grid width adjustment if so
                bool bHscrollVisibleAfter = hScrollBar is object ? hScrollBar.Visible : false;
                bool bVscrollVisibleAfter = vScrollBar is object ? vScrollBar.Visible : false;
                // The second pass gets false for both flags, so it neither suspends layout again
                // nor recurses further; at most two passes run per call.
                if (bCheckScrollbars)
                {
                    if (bHscrollVisibleAfter != bHscrollVisibleBefore || bVscrollVisibleAfter != bVscrollVisibleBefore)
                    {
                        // recursively invoke again
                        ResizeDataGridColumns(oDataGrid, false, false);
                    }
                }
                // Layout is resumed only when this call suspended it, matching the SuspendLayout
                // above.
                if (bSuspendLayout)
                {
                    oDataGrid.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Sets screenWidthRatio to screenWidth divided by the width NativeMethods.GetScreenWidth
        /// reports, e.g. 1920 over 1280 gives 1.5. A reported width of zero falls back to
        /// screenWidth itself, which yields 1.0. When both are zero, the ratio is set to 1.0
        /// directly so nothing divides by zero.
        /// </summary>
        private void UpdateScaleFactor()
        {
            int pmw = NativeMethods.GetScreenWidth();
            if (pmw==0)
            {
                pmw = screenWidth;
            }

            if (pmw==0)
            {
                screenWidthRatio = 1.0f;
                return;
            }

            screenWidthRatio = (float)(screenWidth/(double)pmw);
        }

        #endregion

        #region Clear/fill lists

        /// <summary>
        /// Adds the control to the list when excludedResize is btInclude, skipping one already
        /// present so the list holds each control once, then walks its children with the same
        /// excludedResize value. Children are visited only when HasResizableChildren answers true
        /// for the control, and they are visited whether or not the control itself was added.
        /// </summary>
        private void CollectResizableControls(List<Control> oControlList, Control oControl, ExcludedResizeEnum excludedResize)
        {
            if (excludedResize == ExcludedResizeEnum.btInclude)
            {
                if (!oControlList.Contains(oControl))
                {
                    oControlList.Add(oControl);
                }
            }

            if (HasResizableChildren(oControl))
            {
                foreach (Control oChildControl in oControl.Controls)
                {
                    CollectResizableControls(oControlList, oChildControl, excludedResize);
                }
            }
        }

        /// <summary>
        /// Reverses CollectResizableControls for a subtree: removes the control and then, under the
        /// same HasResizableChildren check, each descendant. A single Remove is enough because the
        /// collector never adds a control twice; controls not in the list are passed over.
        /// </summary>
        private void RemoveControlsRecursively(List<Control> oControlList, Control oControl)
        {
            if (oControlList.Contains(oControl))
            {
                oControlList.Remove(oControl);
            }

            if (HasResizableChildren(oControl))
            {
                foreach (Control oChildControl in oControl.Controls)
                {
                    RemoveControlsRecursively(oControlList, oChildControl);
                }
            }
        }

        #endregion

        #region Form resize

        /// <summary>
        /// On the first call it registers the controls, adjusts the form's sizing settings, lays
        /// the form out and force-saves its state; later calls only save state again, passing
        /// bReset through. Control layouts are then reapplied only when the form is initialized and
        /// ready, bReset is true, and either a layout was applied before or bApplyLayout asks for
        /// one.
        /// </summary>
        private void InitializeParentForm(bool bReset, bool bApplyLayout)
        {
            if (!DesignMode)
            {
                if (m_ParentForm is object)
                {
                    if (!initialized)
                    {
                        // The flag is set before the rest of the setup, so every later call takes
                        // the else branch below.
                        initialized = true;
                        RegisterControls(false, false);
                        var oParentForm = m_ParentForm;
                        // Each setting is written only when it differs, leaving the form with no
                        // automatic scaling, no auto-size, GrowOnly sizing and no auto-scroll
                        // before the layout pass below.
                        if (oParentForm.AutoScaleMode != AutoScaleMode.None)
                        {
                            oParentForm.AutoScaleMode = AutoScaleMode.None;
                        }
                        if (oParentForm.AutoSize)
                        {
                            oParentForm.AutoSize = false;
                        }
                        if (oParentForm.AutoSizeMode != AutoSizeMode.GrowOnly)
                        {
                            oParentForm.AutoSizeMode = AutoSizeMode.GrowOnly;
                        }
                        if (oParentForm.AutoScroll)
                        {
                            oParentForm.AutoScroll = false;
                        }
                        // Layout is resumed without an immediate pass and then performed once
                        // explicitly, after all the form settings above are in place.
                        oParentForm.ResumeLayout(false);
                        oParentForm.PerformLayout();
                        oParentForm = null;
                        // A forced save records the current bounds and client rectangle but does
                        // not set formStateSaved, so an unforced save can still run later.
                        SaveFormState(true);
                    }
                    else
                    {
                        SaveFormState(true, bReset);
                    }

                    if (initialized && parentFormReady)
                    {
                        if (layoutApplied || bApplyLayout)
                        {
                            // Reapplying marks layoutApplied only when bApplyLayout is set; each
                            // top-level control gets ApplyControlLayout inside one
                            // suspended-layout block, and the data grids are checked before layout
                            // resumes.
                            if (bReset)
                            {
                                if (bApplyLayout)
                                {
                                    layoutApplied = true;
                                }

                                m_ParentForm.SuspendLayout();
                                foreach (Control oControl in m_ParentForm.Controls)
                                {
                                    ApplyControlLayout(oControl);
                                }
                                CheckDataGridViews();
                                m_ParentForm.ResumeLayout();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes height, width and smaller-of-the-two ratios of the current client rectangle to
        /// the original one. When they differ from the last applied ratios or bForce is set, it
        /// raises the resize events around a ResizeControls pass over the form. Nothing happens
        /// while the form is minimized, in design mode or when CanResize answers false. When the
        /// ratios are unchanged, only grid columns are refitted and pending style changes applied.
        /// </summary>
        private void PerformResize(bool bForce)
        {
            var bResize = false;
            var bFormVisible = false;
            if (CanResize())
            {
                if (m_ParentForm.WindowState != FormWindowState.Minimized)
                {
                    if (!DesignMode)
                    {
                        try
                        {
                            if ((resizeMode == ResizeModeEnum.rmAdvanced) | (resizeMode == ResizeModeEnum.rmExtended))
                            {
                                // Redraw suppression is used only in advanced or extended mode
                                // with preventFlicker on, on the form's own thread, with its
                                // handle created and the form visible; otherwise bFormVisible
                                // stays false and no drawing messages are sent.
                                bFormVisible = preventFlicker && !m_ParentForm.InvokeRequired && m_ParentForm.IsHandleCreated ? m_ParentForm.Visible : false;
                            }

                            // compute new size percentage
                            if (originalClientRect.IsEmpty)
                            {
                                // The original client rectangle is derived once, from the client
                                // rectangle saved by SaveFormState, and is reused by every later
                                // call while it is non-empty.
                                originalClientRect = GetFormClientRect(m_ParentForm, savedClientRect, false);
                                if (!m_ParentForm.ControlBox)
                                {
                                    // when main form does not have title bar, it has caption height subtracted from height on open...
                                    if (!m_ParentForm.Location.IsEmpty)
                                    {
                                        // ...but only if it is actually used when/if specified Form.Location
                                        originalClientRect.Height -= SystemInformation.CaptionHeight - SystemInformation.BorderSize.Height;
                                    }
                                }
                            }

                            // Extended mode applies only while the form is visible
                            bool resizeFormExtended = resizeMode == ResizeModeEnum.rmExtended && m_ParentForm.Visible;

                            System.Drawing.Rectangle oFormClientRectCurrent = GetFormClientRect(m_ParentForm, m_ParentForm.ClientRectangle, resizeFormExtended);
                            // Example: an original 800x600 and a current 1000x600 give widthRatio
                            // 1.25, heightRatio 1.0 and minRatio 1.0. An original dimension of
                            // zero gives a ratio of 0 instead of dividing by zero.
                            heightRatio = originalClientRect.Height != 0 ? (float)(oFormClientRectCurrent.Height / (double)originalClientRect.Height) : 0f;
                            widthRatio = originalClientRect.Width != 0 ? (float)(oFormClientRectCurrent.Width / (double)originalClientRect.Width) : 0f;
                            minRatio = Math.Min(heightRatio, widthRatio);

                            fontsScaled = false;
                            // Exact float comparison against the last applied ratios means any
                            // change at all starts a resize pass; SaveFormState resets both sets
                            // of ratios to 1.0.
                            if (bForce || heightRatio != lastHeightRatio
                                || widthRatio != lastWidthRatio
                                || minRatio != lastMinRatio)
                            {
                                if (enabled)
                                {
                                    // Raise event only at first cycle (nested control iteration not included)
                                    BeforeFormResize?.Invoke(this, EventArgs.Empty);
                                    m_ParentForm.SuspendLayout();
                                    // bResize records that layout was suspended, so either the
                                    // normal path below or the finally block resumes it and raises
                                    // AfterFormResize once.
                                    bResize = true;
                                    // Sending message 11 with a zero flag stops the form drawing
                                    // until the matching message with flag 1 is sent after the
                                    // resize.
                                    if (bFormVisible)
                                    {
                                        // Prevent drawing any actions on form during resize
                                        IntPtr hRes = NativeMethods.SendMessage(m_ParentForm.Handle, 11, IntPtr.Zero, IntPtr.Zero);
                                    }

                                    // Raise event only at first cycle (nested control iteration not included)
                                    BeforeFormResizing?.Invoke(this, EventArgs.Empty);

                                    // Resize form
                                    if (m_ParentForm.Controls is object)
                                    {
                                        if (m_ParentForm.Controls.Count > 0)
                                        {
                                            ResizeControls(m_ParentForm, heightRatio, widthRatio, minRatio, originalClientRect, oFormClientRectCurrent, false, false);
                                        }
                                    }
                                }

                                // The last ratios are recorded even when enabled is false, so a
                                // disabled pass still counts as applied and the same size starts
                                // no new pass unless forced.
                                lastHeightRatio = heightRatio;
                                lastWidthRatio = widthRatio;
                                lastMinRatio = minRatio;

                                if (bResize)
                                {
                                    AfterFormResizing?.Invoke(this, EventArgs.Empty);
                                    m_ParentForm.ResumeLayout(false);
                                    if (bFormVisible)
                                    {
                                        // Allow drawing form again
                                        IntPtr formHandle = m_ParentForm.Handle;
                                        IntPtr hRes = NativeMethods.SendMessage(formHandle, 11, new IntPtr(1), IntPtr.Zero);
                                        NativeMethods.RefreshWindow(formHandle);
                                        // Controls queued in pendingStyleControls get their
                                        // composited style set and the queue is emptied; in this
                                        // branch that happens only when drawing was suppressed,
                                        // otherwise the queue is kept for a later call.
                                        if (resizeFormExtended)
                                        {
                                            foreach (Control oControl in pendingStyleControls)
                                            {
                                                bool bCheckVisibilityChange = SetCompositedStyle(oControl, false, false, true);
                                            }
                                            pendingStyleControls.Clear();
                                        }
                                    }

                                    bResize = false;
                                    AfterFormResize?.Invoke(this, EventArgs.Empty);
                                }
                            }
                            else
                            {
                                // With no ratio change, each registered DataGridView is refitted
                                // with its own layout suspension and scrollbar recheck, but only
                                // when grids are present, fitting is enabled and the grid columns
                                // are marked ready.
                                if (hasDataGridView && fitGridColumns && gridColumnsReady)
                                {
                                    // check if scrollbars are visible for all datagridviews and reduce col widths if necessary
                                    foreach (var reg in controlStates.Values)
                                    {
                                        if (reg.OriginalControl is DataGridView)
                                        {
                                            var oDgv = (DataGridView)reg.OriginalControl;
                                            ResizeDataGridColumns(oDgv, true, true);
                                            oDgv = null;
                                        }
                                    }
                                }

                                if (resizeFormExtended)
                                {
                                    foreach (Control oControl in pendingStyleControls)
                                    {
                                        bool bCheckVisibilityChange = SetCompositedStyle(oControl, false, false, true);
                                    }
                                    pendingStyleControls.Clear();
                                }
                            }
                        }
                        finally
                        {
                            // The finally block does work only when bResize is still true, which
                            // happens only if an exception escaped before the normal path cleared
                            // it. In that case it re-enables drawing, resumes layout with a layout
                            // pass and raises AfterFormResize.
                            if (m_ParentForm is object)
                            {
                                if (bResize)
                                {
                                    if (bFormVisible)
                                    {
                                        // Allow drawing form again
                                        IntPtr formHandle = m_ParentForm.Handle;
                                        IntPtr hRes = NativeMethods.SendMessage(formHandle, 11, new IntPtr(1), IntPtr.Zero);
                                        NativeMethods.RefreshWindow(formHandle);
                                    }

                                    m_ParentForm.ResumeLayout();
                                    bResize = false;
                                    AfterFormResize?.Invoke(this, EventArgs.Empty);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the form's position, normal-state size, window state and client rectangle and
        /// resets all six ratio fields to 1.0, but only once the form is initialized and ready. An
        /// unforced call runs once and sets formStateSaved, while a forced call may repeat and
        /// leaves the flag alone. After a layout has been applied, state is saved again only when
        /// bReset is set.
        /// </summary>
        private void SaveFormState(bool bForce, bool bReset = false)
        {
            if (m_ParentForm is object)
            {
                if (initialized && parentFormReady)
                {
                    if (!formStateSaved || bForce)
                    {
                        if (!layoutApplied || bReset)
                        {
                            if (!bForce)
                            {
                                formStateSaved = true;
                            }

                            var oParentForm = m_ParentForm;

                            savedLeft = oParentForm.Left;
                            savedTop = oParentForm.Top;
                            // RestoreBounds gives the size the form has in its normal window
                            // state, so a maximized form still records its restorable size.
                            savedWidth = oParentForm.RestoreBounds.Width;
                            savedHeight = oParentForm.RestoreBounds.Height;
                            savedWindowState = oParentForm.WindowState;
                            savedClientRect = m_ParentForm.ClientRectangle;

                            // Reset resize ratio variable(s)
                            lastMinRatio = 1.0f;
                            lastHeightRatio = 1.0f;
                            lastWidthRatio = 1.0f;
                            minRatio = 1.0f;
                            heightRatio = 1.0f;
                            widthRatio = 1.0f;

                            // With lockMinimumSize the saved normal-state size becomes the form's
                            // minimum; otherwise a non-empty minimum is reset to zero. A non-empty
                            // maximum is reset to zero in either case.
                            if (lockMinimumSize)
                            {
                                oParentForm.MinimumSize = new Size(savedWidth, savedHeight);
                            }
                            else if (!oParentForm.MinimumSize.Equals(Size.Empty))
                            {
                                // allow resizing to exact size as at Initialize()
                                oParentForm.MinimumSize = new Size(0, 0);
                            }

                            if (!oParentForm.MaximumSize.Equals(Size.Empty))
                            {
                                oParentForm.MaximumSize = new Size(0, 0);
                            }
                            oParentForm = null;
                        }
                    }
                }
            }
        }

        #endregion

        #region Property path methods

        /// <summary>
        /// Walks a path of property names split on the separator from StringTable entry 1300,
        /// reading every part but the last with GetPropertyValue, then assigns oValue to the last
        /// part by late binding with CallType.Let. Example: a three-part path reads the first
        /// property of oObject, then the second from that result, and assigns the third on the
        /// second's value.
        /// </summary>
        private void SetPropertyByPath(object oObject, string sPropertyPath, object oValue)
        {
            string[] aPathParts = Strings.Split(sPropertyPath, StringTable.GetString(1300), -1, CompareMethod.Binary);
            int upperBound = aPathParts.GetUpperBound(0);
            object oTarget = oObject;
            if (upperBound > -1)
            {
                for (int i = 0; i <= upperBound - 1; i++)
                {
                    oTarget = GetPropertyValue(oTarget, aPathParts[i]);
                }
            }
            object oResult = Versioned.CallByName(oTarget, aPathParts[upperBound], CallType.Let, oValue);
        }

        /// <summary>
        /// Walks the path the same way as SetPropertyByPath, but the final late-bound assignment
        /// uses CallType.Set, the form for assigning an object reference rather than a value.
        /// </summary>
        private void SetObjectPropertyByPath(object oObject, string sPropertyPath, object oValue)
        {
            string[] aPathParts = Strings.Split(sPropertyPath, StringTable.GetString(1300), -1, CompareMethod.Binary);
            int upperBound = aPathParts.GetUpperBound(0);
            object oTarget = oObject;
            if (upperBound > -1)
            {
                for (int i = 0; i <= upperBound - 1; i++)
                {
                    oTarget = GetPropertyValue(oTarget, aPathParts[i]);
                }
            }
            object oResult = Versioned.CallByName(oTarget, aPathParts[upperBound], CallType.Set, oValue);
        }

        #endregion

        #region Font scaling with form scaling

        /// <summary>
        /// Scales the font of buttons, labels, split and drop-down buttons, combo boxes and text
        /// boxes in the collection by fontRatio, skipping every other item type along with its
        /// sub-items. Items whose font equals oBaseFont are left unchanged. Example: a 9-point font
        /// with fontRatio 1.25 becomes 11.25 points, rounded to two decimals before
        /// CreateScaledFont, and a null result keeps the old font.
        /// </summary>
        private void ScaleToolStripFonts(Font oBaseFont, ToolStripItemCollection oItems, float fontRatio)
        {
            foreach (ToolStripItem oItem in oItems)
            {
                if (!(oItem is ToolStripButton || oItem is ToolStripLabel || oItem is ToolStripSplitButton
                    || oItem is ToolStripDropDownButton || oItem is ToolStripComboBox || oItem is ToolStripTextBox))
                {
                    continue;
                }

                if (oItem.Font is object)
                {
                    if (!oItem.Font.Equals(oBaseFont))
                    {
                        float newSize = (float)Math.Round(oItem.Font.Size * fontRatio, 2);
                        Font oNewFont = CreateScaledFont(oItem.Font, newSize);
                        if (oNewFont is object)
                        {
                            oItem.Font = oNewFont;
                        }
                    }
                }

                // Drop-down items of split and drop-down buttons are scaled recursively with the
                // same base font and ratio.
                if (oItem is ToolStripSplitButton)
                {
                    ScaleToolStripFonts(oBaseFont, ((ToolStripSplitButton)oItem).DropDownItems, fontRatio);
                }
                else if (oItem is ToolStripDropDownButton)
                {
                    ScaleToolStripFonts(oBaseFont, ((ToolStripDropDownButton)oItem).DropDownItems, fontRatio);
                }
            }
        }

        #endregion

        /// <summary>
        /// Force a resize refresh of controls in the form
        /// </summary>
        [Description("Force a resize refresh of controls in the form")]
        public void Refresh()
        {
            // Only a component with a parent form that has been initialized is refreshed; passing
            // true forces the resize pass even when the size ratios have not changed.
            if (m_ParentForm is object)
            {
                if (initialized)
                {
                    PerformResize(true);
                }
            }
        }

        #region Properties

        /// <summary>
        /// Gets/Sets if only form size (and not location) will be restored when form layout will be restored (during FormRestore or LayoutRestore methods).
        /// </summary>
        [DefaultValue(false)]
        [Description("Gets/Sets if only form size (and not location) will be restored when form layout will be restored (during FormRestore or LayoutRestore methods).")]
        [Category("NetResize")]
        public bool RestoreSizeOnly
        {
            get
            {
                return restoreSizeOnly;
            }

            set
            {
                restoreSizeOnly = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This method is for internal use only
        /// </summary>
        [Description("This method is for internal use only")]
        public void SetResizeChildren(Control oControl, bool bResizeChildren)
        {
            GetControlData(oControl).ResizeChildren = bResizeChildren;
        }

        /// <summary>
        /// This method is for internal use only
        /// </summary>
        [Description("This method is for internal use only")]
        public void SetResizeControl(Control oControl, bool bResize)
        {
            // Both the current and default resize flags take the value; in design mode, with a
            // parent form set, the children and font flags follow it too.
            var controlData = GetControlData(oControl);
            controlData.ResizeControl = bResize;
            controlData.ResizeControlDefault = bResize;
            if (m_ParentForm is object)
            {
                if (DesignMode)
                {
                    controlData.ResizeChildren = bResize;
                    controlData.ResizeFont = bResize;
                }
            }
        }

        /// <summary>
        /// This method is for internal use only
        /// </summary>
        [Description("This method is for internal use only")]
        public void SetResizeFont(Control oControl, bool bResize)
        {
            GetControlData(oControl).ResizeFont = bResize;
        }

        /// <summary>
        /// This method is for internal use only
        /// </summary>
        [Description("This method is for internal use only")]
        public void SetResizeTextBoxMultiline(Control oTextBox, bool bAllowMultiline)
        {
            GetControlData(oTextBox).ResizeTextBoxMultiline = bAllowMultiline;
        }

        #endregion

        #region MDI

        /// <summary>
        /// Show any form; for an MDI child form, redrawing of the MDI client is suspended while the form is shown
        /// </summary>
        /// <param name="oForm"></param>
        public static void ShowForm(Form oForm)
        {
            // Uses no component state. For an MDI child whose MDI client exists with a created
            // handle, message 11 with a zero flag turns off drawing of the client, the form is
            // shown, flag 1 turns drawing back on and the client is refreshed. In every other case
            // the form is simply shown.
            if (oForm.IsMdiChild)
            {
                var oMdiClient = NativeMethods.GetMdiClient(oForm);
                if (oMdiClient is object && oMdiClient.IsHandleCreated)
                {
                    IntPtr mdiClientHandle = oMdiClient.Handle;
                    IntPtr hRes = NativeMethods.SendMessage(mdiClientHandle, 11, IntPtr.Zero, IntPtr.Zero);
                    oForm.Show();
                    NativeMethods.SendMessage(mdiClientHandle, 11, new IntPtr(1), IntPtr.Zero);
                    NativeMethods.RefreshWindow(mdiClientHandle);
                }
                else
                {
                    oForm.Show();
                }
            }
            else
            {
                // No child form
                oForm.Show();
            }
        }
        #endregion
    }
}
