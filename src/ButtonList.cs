/*
 * Shows a list of strings as a paged grid of buttons with previous and next buttons and an "n of
 * m" page label. Changing NumColumns or NumRowsPerPage rebuilds one page worth of blank buttons
 * through FillButtons; SetPageIndex then writes the slice of the list for the current page into
 * them and tags each with its list index. A click on a filled button raises ButtonPressed with
 * that index, and PageChanged fires only when the page index actually changes. After changing the
 * grid size, SetButtonList or SetPageIndex must run again to fill the new buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace CabineTRACK.CALVENEX.RGStation
{
  public class ButtonList : UserControl
  {
    /// <summary>
    /// ListIndex is the position in the list given to SetButtonList, not the position of the button
    /// in the grid.
    /// </summary>
    public delegate void ButtonPressedDelegate( Control sender, int ListIndex );
    public delegate void PageChangedDelegate( Control sender );

    protected Font mButtonFont;
    protected Padding mButtonMargin;
    protected ContentAlignment mButtonTextAlign;

    protected List<string> mButtonList;
    protected int mCurPageIndex;

    private System.ComponentModel.IContainer components = null;
    internal TableLayoutPanel TLP_Buttons;
    internal Button BTN_PrevPage;
    internal Button BTN_NextPage;
    internal Label LBL_CurPage;

    public event ButtonPressedDelegate ButtonPressed;
    public event PageChangedDelegate PageChanged;

    public ButtonList()
    {
      mButtonFont       = Control.DefaultFont;
      mButtonMargin     = new Padding( 2, 2, 2, 2 );
      mButtonTextAlign  = ContentAlignment.MiddleCenter;
      mButtonList       = new List<string>();
      InitializeComponent();

      FillButtons();
    }

    public Font ButtonFont
    {
      get { return mButtonFont; }
      set
      {
        mButtonFont = value;
        // Applies the new value to existing buttons; CreateNewControl uses the stored value for
        // buttons built later.
        foreach ( Control c in TLP_Buttons.Controls )
          c.Font = mButtonFont;
      }
    }

    public Padding ButtonMargin
    {
      get { return mButtonMargin; }
      set
      {
        mButtonMargin = value;
        foreach ( Control c in TLP_Buttons.Controls )
          c.Margin = mButtonMargin;
      }
    }

    public ContentAlignment ButtonTextAlign
    {
      get { return mButtonTextAlign; }
      set
      {
        mButtonTextAlign = value;
        // Only Button children get the alignment, since other controls have no such property here.
        foreach ( Control c in TLP_Buttons.Controls )
          if ( c as Button != null )
            ( c as Button ).TextAlign = mButtonTextAlign;
      }
    }

    public int NumColumns
    {
      get { return TLP_Buttons.ColumnCount; }
      set
      {
        // An unchanged value is ignored so the buttons are not rebuilt needlessly.
        if ( value != TLP_Buttons.ColumnCount )
        {
          SuspendLayout();
          // Clearing and refilling rebuilds the buttons for the new grid size. The captions stay
          // empty until SetPageIndex is called again. The old buttons are disposed.
          foreach ( Control c in TLP_Buttons.Controls.Cast<Control>().ToArray() ) c.Dispose();
          TLP_Buttons.Controls.Clear();
          TLP_Buttons.ColumnCount = value;
          TLP_Buttons.ColumnStyles.Clear();
          for ( int i = 0; i < TLP_Buttons.ColumnCount; i++ )
            TLP_Buttons.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 50F ) );
          FillButtons();
          ResumeLayout();
        }
      }
    }

    public int NumRowsPerPage
    {
      get { return TLP_Buttons.RowCount; }
      set
      {
        // Same rebuild as NumColumns, done for the row count.
        if ( value != TLP_Buttons.RowCount )
        {
          SuspendLayout();
          foreach ( Control c in TLP_Buttons.Controls.Cast<Control>().ToArray() ) c.Dispose();
          TLP_Buttons.Controls.Clear();
          TLP_Buttons.RowCount = value;
          TLP_Buttons.RowStyles.Clear();
          for ( int i = 0; i < TLP_Buttons.RowCount; i++ )
            TLP_Buttons.RowStyles.Add( new RowStyle( SizeType.Percent, 50F ) );
          FillButtons();
          ResumeLayout();
        }
      }
    }

    /// <summary>
    /// For the designer's 3 by 3 grid this is 9.
    /// </summary>
    public int NumButtonsPerPage { get { return NumColumns * NumRowsPerPage; } }

    public int NumButtons { get { return mButtonList.Count; } }

    public int CurrentPageIndex { get { return mCurPageIndex; } }

    public bool OnFirstPage { get { return mCurPageIndex == 0; } }

    /// <summary>
    /// With no pages NumPages - 1 is -1, so any index counts as the last page.
    /// </summary>
    public bool OnLastPage { get { return mCurPageIndex >= NumPages - 1; } }

    /// <summary>
    /// Rounds up: 10 items at 9 per page gives (10 + 8) / 9 = 2 pages, 9 items gives 1, and 0 items
    /// gives 0.
    /// </summary>
    public int NumPages { get { return ( NumButtons + ( NumButtonsPerPage - 1 ) ) / NumButtonsPerPage; } }

    /// <summary>
    /// The items are copied, so later changes to the caller's list do not show. If the page was
    /// already 0 no PageChanged is raised.
    /// </summary>
    public void SetButtonList( List<string> List )
    {
      mButtonList.Clear();
      mButtonList.AddRange( List );
      SetPageIndex( 0 );
    }

    public void NextPage()
    {
      SetPageIndex( mCurPageIndex + 1 );
    }

    public void PreviousPage()
    {
      SetPageIndex( mCurPageIndex - 1 );
    }

    public void SetPageIndex( int PageIndex )
    {
      // An out-of-range index leaves the captions as they are unless the list is empty; the paging
      // buttons are still updated below.
      if ( ( 0 <= PageIndex ) && ( PageIndex < NumPages ) )
      {
        bool TriggerEvent = !( PageIndex == mCurPageIndex );
        mCurPageIndex = PageIndex;
        SuspendLayout();
        for ( int c = 0; c < NumButtonsPerPage; c++ )
        {
          // Example: on page 1 with 9 buttons per page, button 4 shows item 13.
          int ListIndex = mCurPageIndex * NumButtonsPerPage + c;
          if ( ListIndex < mButtonList.Count )
          {
            // A literal backslash-n in a caption becomes a line break on the button.
            TLP_Buttons.Controls[c].Text    = mButtonList[ListIndex].Replace( "\\n", "\n" );
            TLP_Buttons.Controls[c].Tag     = ListIndex;
            TLP_Buttons.Controls[c].Enabled = true;
          }
          else
          {
            TLP_Buttons.Controls[c].Text    = null;
            // Tag -1 marks an empty button, which ListButton_Click ignores.
            TLP_Buttons.Controls[c].Tag     = -1;
            TLP_Buttons.Controls[c].Enabled = false;
          }
        }
        LBL_CurPage.Text = string.Format( "{0} of {1}", mCurPageIndex + 1, NumPages );
        ResumeLayout();
        if ( TriggerEvent )
          PageChanged?.Invoke(this);
      }
      else if ( NumPages == 0 )
      {
        // With no items, the label reads "0 of 0" and the page goes back to 0, so both paging
        // buttons are disabled; the old captions are cleared and disabled.
        mCurPageIndex = 0;
        foreach ( Control c in TLP_Buttons.Controls )
        {
          c.Text    = null;
          c.Tag     = -1;
          c.Enabled = false;
        }
        LBL_CurPage.Text = string.Format( "{0} of {0}", NumPages );
      }
      BTN_PrevPage.Enabled = !OnFirstPage;
      BTN_NextPage.Enabled = !OnLastPage;
    }

    /// <summary>
    /// Buttons are added in row-major order, so index c in SetPageIndex refers to the c-th button
    /// added here.
    /// </summary>
    protected void FillButtons()
    {
      SuspendLayout();
      for ( int r = 0; r < NumRowsPerPage; r++ )
      {
        for ( int c = 0; c < NumColumns; c++ )
        {
          TLP_Buttons.Controls.Add( CreateNewControl() );
        }
      }
      ResumeLayout();
    }

    protected Control CreateNewControl()
    {
      // A new button starts blank, disabled and tagged -1 until SetPageIndex fills it.
      Button ctrl = new Button() { Text = null, Tag = -1 };
      ctrl.Click      += new EventHandler( ListButton_Click );
      ctrl.Font       = mButtonFont;
      ctrl.Margin     = mButtonMargin;
      ctrl.TextAlign  = mButtonTextAlign;
      ctrl.Dock       = DockStyle.Fill;
      ctrl.Enabled    = false;
      return ctrl;
    }

    private void BTN_PrevPage_Click( object sender, EventArgs e )
    {
      PreviousPage();
    }

    private void BTN_NextPage_Click( object sender, EventArgs e )
    {
      NextPage();
    }

    private void ListButton_Click( object sender, EventArgs e )
    {
      if ( sender as Button != null )
      {
        int ListIndex = (int)( sender as Button ).Tag;
        // The range check also covers a tag left from a longer list.
        if ( 0 <= ListIndex && ListIndex < mButtonList.Count )
        {
          ButtonPressed?.Invoke( this, ListIndex );
        }
      }
    }

    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Designer layout: a 3 by 3 grid on the left and the paging buttons and page label on the
    /// right, with the label starting as "0 of 0".
    /// </summary>
    private void InitializeComponent()
    {
      this.TLP_Buttons = new System.Windows.Forms.TableLayoutPanel();
      this.BTN_PrevPage = new System.Windows.Forms.Button();
      this.BTN_NextPage = new System.Windows.Forms.Button();
      this.LBL_CurPage = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // TLP_Buttons
      // 
      this.TLP_Buttons.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.TLP_Buttons.ColumnCount = 3;
      this.TLP_Buttons.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 33.33333F ) );
      this.TLP_Buttons.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 33.33334F ) );
      this.TLP_Buttons.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 33.33334F ) );
      this.TLP_Buttons.Location = new System.Drawing.Point( 3, 3 );
      this.TLP_Buttons.Name = "TLP_Buttons";
      this.TLP_Buttons.RowCount = 3;
      this.TLP_Buttons.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 33.33333F ) );
      this.TLP_Buttons.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 33.33333F ) );
      this.TLP_Buttons.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 33.33333F ) );
      this.TLP_Buttons.Size = new System.Drawing.Size( 262, 236 );
      this.TLP_Buttons.TabIndex = 17;
      // 
      // BTN_PrevPage
      // 
      this.BTN_PrevPage.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.BTN_PrevPage.Font = new System.Drawing.Font( "Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this.BTN_PrevPage.Image = global::CabineTRACK.CALVENEX.RGStation.Properties.Resources.PageUp;
      this.BTN_PrevPage.Location = new System.Drawing.Point( 271, 3 );
      this.BTN_PrevPage.Name = "BTN_PrevPage";
      this.BTN_PrevPage.Size = new System.Drawing.Size( 90, 70 );
      this.BTN_PrevPage.TabIndex = 18;
      this.BTN_PrevPage.UseVisualStyleBackColor = false;
      this.BTN_PrevPage.Click += new System.EventHandler( this.BTN_PrevPage_Click );
      // 
      // BTN_NextPage
      // 
      this.BTN_NextPage.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.BTN_NextPage.Font = new System.Drawing.Font( "Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this.BTN_NextPage.Image = global::CabineTRACK.CALVENEX.RGStation.Properties.Resources.PageDown;
      this.BTN_NextPage.Location = new System.Drawing.Point( 271, 169 );
      this.BTN_NextPage.Name = "BTN_NextPage";
      this.BTN_NextPage.Size = new System.Drawing.Size( 90, 70 );
      this.BTN_NextPage.TabIndex = 19;
      this.BTN_NextPage.UseVisualStyleBackColor = false;
      this.BTN_NextPage.Click += new System.EventHandler( this.BTN_NextPage_Click );
      // 
      // LBL_CurPage
      // 
      this.LBL_CurPage.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.LBL_CurPage.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this.LBL_CurPage.Location = new System.Drawing.Point( 271, 96 );
      this.LBL_CurPage.Name = "LBL_CurPage";
      this.LBL_CurPage.Size = new System.Drawing.Size( 90, 50 );
      this.LBL_CurPage.TabIndex = 20;
      this.LBL_CurPage.Text = "0 of 0";
      this.LBL_CurPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ButtonList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.TLP_Buttons );
      this.Controls.Add( this.BTN_PrevPage );
      this.Controls.Add( this.BTN_NextPage );
      this.Controls.Add( this.LBL_CurPage );
      this.Name = "ButtonList";
      this.Size = new System.Drawing.Size( 364, 242 );
      this.ResumeLayout( false );
    }
  }
  }
