/*
 * Shows a list of check boxes as a headerless details ListView whose state images are drawn by
 * CheckBoxRenderer, with an optional three-state display and per-item disabling. The Tristate
 * setter rebuilds the state image list in the order unchecked, checked, indeterminate, so the
 * values 0, 1 and 2 of both CheckListBoxState and CheckState pick the matching picture. An item
 * counts as disabled when its ForeColor is not the WindowText color, which EnableItem sets and
 * IsEnabled tests. OnItemCheck and OnMouseClick both use CheckedItemCount with DisableUncheckLast
 * to keep the last checked item from being cleared.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace Masonry.UserInterface
{
  public class CheckListBox : ListView
  {
    /// <summary>
    /// These values are used directly as StateImageIndex, so their order must match the images that
    /// CreateImageList adds.
    /// </summary>
    enum CheckListBoxState
    {
      UNCHECKED = 0,
      CHECKED,
      INDETERMINATE
    };

    private Utilities.Value m_Value = null;

    /// <summary>
    /// ImageList mit den Bildern für die verschiedenen Zustände
    /// </summary>
    protected ImageList m_ImageList = null;

    /// <summary>
    /// Dreistufig anzeigen
    /// </summary>
    protected bool m_bTristate = false;
    protected bool m_bDisableUncheckLast = false;

    /// <summary>
    /// CheckBox mit Bildern erstellen
    /// </summary>
    public CheckListBox()
    {
      View = System.Windows.Forms.View.Details;
      HeaderStyle = ColumnHeaderStyle.None;
      Scrollable = true; // Scrollbalken anzeigen
      LabelWrap = false; // Text wird nicht umbrochen
      CheckBoxes = true; // CheckBoxes anzeigen
      // Going through the Tristate setter runs CreateImageList, so the state images exist from
      // construction on.
      Tristate   = false; // Dreistufig anzeigen abgeschaltet
      DisableUncheckLast = false;
    }

    /// <summary>
    /// Rewrites the requested state before the base raises ItemCheck, so ItemCheck handlers see the
    /// corrected value.
    /// </summary>
    protected override void OnItemCheck( ItemCheckEventArgs evt)
    {
      int iItemIndex = evt.Index;
      if( IsEnabled( iItemIndex) == false)
      {
        // A disabled item can never become checked: any requested state is turned into Unchecked.
        evt.NewValue = CheckState.Unchecked;
      }
      else if( Tristate == false)
      {
        // When CheckedItemCount is 1 and that item is being cleared, the request is turned back
        // into Checked, so one item always stays checked.
        if( (this.CheckedItemCount <= 1) &&
            this.DisableUncheckLast &&
            (evt.NewValue == CheckState.Unchecked))
        {
          evt.NewValue = CheckState.Checked;
        }
      }
      else
      {
        // In three-state mode, a move to Indeterminate while one or no items are checked becomes
        // Unchecked instead.
        if( (this.CheckedItemCount <= 1) &&
            this.DisableUncheckLast &&
            (evt.NewValue == CheckState.Indeterminate))
        {
          evt.NewValue = CheckState.Unchecked;
        }
      }

      base.OnItemCheck( evt);
    }

    /// <summary>
    /// Get the Count of checked Items
    /// </summary>
    public int CheckedItemCount
    {
      get {
        int iResult = 0;
        // Walks every item on each call, so the cost grows with Items.Count.
        for( int i=0; i < this.Items.Count; i++)
        {
          if( (this.Items[i] != null) &&
              this.Items[i].Checked)
          {
            iResult++;
          }
        }
        return iResult;
      }
    }

    /// <summary>
    /// Dreistufig anzeigen
    /// </summary>
    public bool Tristate
    {
      get
      {
        return m_bTristate;
      }

      set
      {
        m_bTristate = value;
        // The images are rebuilt on every set, even when the value does not change.
        CreateImageList();
      }
    }

    /// <summary>
    /// Last checked Item can not be unchecked
    /// </summary>
    public bool DisableUncheckLast
    {
      get
      {
        return m_bDisableUncheckLast;
      }

      set
      {
        m_bDisableUncheckLast = value;
      }
    }

    protected void CreateImageList()
    {
      // one image per CheckListBoxState: unchecked, checked, indeterminate
      CheckBoxState[] aeStates = { CheckBoxState.UncheckedNormal, CheckBoxState.CheckedNormal, CheckBoxState.MixedNormal };

      // the list that Tristate replaces goes; the new list copies each image once its handle exists, so the source bitmap goes too
      if( m_ImageList != null)
      {
        m_ImageList.Dispose();
      }
      m_ImageList = new ImageList();
      m_ImageList.ImageSize = new Size( 16, 16);
      IntPtr hImageList = m_ImageList.Handle;
      foreach( CheckBoxState eState in aeStates)
      {
        Bitmap bmpState = new Bitmap( 16, 16);
        Graphics gState = Graphics.FromImage( bmpState);
        // Drawn at (1,1) inside the 16x16 bitmap, which leaves a one-pixel margin at the top and
        // left.
        CheckBoxRenderer.DrawCheckBox( gState, new Point( 1, 1), eState);
        gState.Dispose();
        m_ImageList.Images.Add( bmpState);
        bmpState.Dispose();
      }
      // From here on the ListView draws its check boxes from these images.
      StateImageList = m_ImageList;
    }

    protected override void Dispose( bool disposing)
    {
      if( disposing == true)
      {
        // The lists are detached before disposal so the ListView no longer refers to images that
        // are disposed below.
        LargeImageList = null;
        SmallImageList = null;
        ImageList iImageList = StateImageList;
        StateImageList = null;
        if( iImageList != null)
        {
          // Disposes each image from the last index down to 0, then the list itself.
          for( int i = iImageList.Images.Count - 1; i >= 0; i--)
          {
            iImageList.Images[i].Dispose();
          }
          iImageList.Dispose();
          iImageList = null;
        }
      }

      base.Dispose( disposing);
    }

    /// <summary>
    /// Element sperren/entsperren
    /// </summary>
    /// <param name="iItemIndex">Index des Elements</param>
    /// <param name="bEnabled">true entspeern/false sperren</param>
    public void EnableItem( int iItemIndex, bool bEnabled)
    {
      // Disabling also clears the check, while enabling leaves the check as it was.
      if( bEnabled == false)
      {
        Items[iItemIndex].Checked = false;
        Items[iItemIndex].ForeColor = System.Drawing.Color.FromName( "GrayText");
      }
      else
      {
        Items[iItemIndex].ForeColor = System.Drawing.Color.FromName( "WindowText");
      }
    }

    public void EnableItem(ListViewItem item, bool bEnabled)
    {
      if( bEnabled == false)
      {
        item.Checked = false;
        item.ForeColor = System.Drawing.Color.FromName("GrayText");
      }
      else
      {
        item.ForeColor = System.Drawing.Color.FromName("WindowText");
      }
    }

    /// <summary>
    /// Feststellen ob Element gesperrt
    /// </summary>
    /// <param name="iItemIndex">Index des Elements</param>
    /// <returns>true bei gültigem Elementindex und nicht gesperrt</returns>
    public bool IsEnabled( int iItemIndex)
    {
      try
      {
        // Only the WindowText color counts as enabled, so an item given any other ForeColor, such
        // as a custom color, reads as disabled.
        if( this.Items[iItemIndex].ForeColor == System.Drawing.Color.FromName( "WindowText"))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      catch( Exception)
      {
        // An index outside Items throws in the lookup above and is reported as disabled here
        // instead of failing.
        return false;
      }
    }

    /// <summary>
    /// Bild für Status des Elements setzen
    /// </summary>
    public void SetCheckState(int iItemIndex, CheckState checkState)
    {
      if(checkState == CheckState.Indeterminate)
      {
        // Without Tristate, an Indeterminate request is shown as unchecked.
        if(m_bTristate == false)
        {
          checkState = CheckState.Unchecked;
        }
      }

      // Relies on CheckState having Unchecked 0, Checked 1 and Indeterminate 2, which matches the
      // image order.
      Items[iItemIndex].StateImageIndex = (int)checkState;
    }

    protected override void OnMouseClick( MouseEventArgs e)
    {
      base.OnMouseClick( e);

      // The state-image handling below applies only in three-state mode.
      if( m_bTristate == false)
      {
        return;
      }

      // Only clicks on the check box image change the picture, and clicks on the item text are
      // ignored.
      ListViewHitTestInfo listViewHitTestInfo = HitTest( e.Location);
      if( (listViewHitTestInfo != null) &&
          (listViewHitTestInfo.Location == ListViewHitTestLocations.StateImage))
      {
        ListViewItem selectedItem = listViewHitTestInfo.Item;

        // When the clicked item is the only checked one, it is shown as unchecked if
        // DisableUncheckLast is set and as indeterminate otherwise.
        if( ( CheckedItemCount == 1) && (selectedItem.Checked == true))
        {
          if( DisableUncheckLast == true)
          {
            selectedItem.StateImageIndex = (int) CheckListBoxState.UNCHECKED;
          }
          else
          {
            selectedItem.StateImageIndex = (int) CheckListBoxState.INDETERMINATE;
          }
        }
        else
        {
          // For any other click, an item showing the checked image is switched to the
          // indeterminate image.
          if( selectedItem.StateImageIndex == (int) CheckListBoxState.CHECKED)
          {
            selectedItem.StateImageIndex = (int) CheckListBoxState.INDETERMINATE;
          }
        }
      }
    }
  }
}
