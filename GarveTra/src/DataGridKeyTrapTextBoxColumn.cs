/*
 * A data grid text column whose editor swallows the Tab key. Edit lets the base column place its
 * own text box, copies its parent, location, size and text onto a KeyTrapTextBox, hides the
 * original and focuses the copy. A key press marks the cell as being edited. Leaving the box, or a
 * Commit from the grid, then writes the box's text to the row remembered by the last Edit, and the
 * flag is cleared so the value is written once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GarveTra
{
	#region KeyTrapTextBox definition
	// KeyTrapTextBox used by the DataGridKeyTrapTextBoxColumn class
	// this is the textbox that will catch the Tab key
	// it is necessary to do this as the TextBox:MessageProcessor does
	// not support notification of the Tab key
	/// <summary>
	/// KeyTrapTextBox
	/// This class is derives from the TextBox. It overrides the PreProcessMessage function
	/// so that the tab key is trapped and not passed on
	/// </summary>
	public class KeyTrapTextBox : TextBox 
	{
		//Key constants
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101; 
		private const int WM_CHAR = 0x102;

		/// <summary>
		/// Constructor for the object
		/// </summary>
		public KeyTrapTextBox()
		{

		}

		/// <summary>
		/// Override the function so that tab key is trapped and discarded by not
		/// passed on
		/// </summary>
		/// <param name="msg">Keyboard message to the class</param>
		/// <returns></returns>
		public override bool PreProcessMessage(ref Message msg) 
		{
			// The low 16 bits of WParam hold the virtual key code, so Tab (0x09) is found whether
			// or not Shift is held; Shift+Tab is swallowed too.
			Keys keyVal = (Keys)((int)msg.WParam & 0xFFFF);

			if(msg.Msg == WM_KEYDOWN && keyVal == Keys.Tab)
			{
				// Returning true marks the message as handled, so the Tab key-down never reaches
				// form navigation; its key-up and all other keys go through the base handler.
				return true;
			}
			else
				return base.PreProcessMessage(ref msg);
		}
	}
	#endregion

	#region DataGridKeyTrapTextBoxColumn
	/// <summary>
	/// DataGridKeyTrapTextBoxColumn
	/// This class derives from {@link #System.Windows.Forms.DataGridTextBoxColumn} and
	/// overrides the {@link #Edit Edit} member function. This allows for the TAB key
	/// within the column to be trapped and ignored
	/// </summary>
	public class DataGridKeyTrapTextBoxColumn : DataGridTextBoxColumn 
	{
		//Member variables
		private int _rowNum;
		private KeyTrapTextBox _keyTrapTextBox = null;
		private CurrencyManager _source = null;
		private bool _isEditing = false;

		/// <summary>
		/// Static, so it is shared by every instance and holds the row count seen by whichever
		/// column edited last.
		/// </summary>
		public static int _RowCount = 0;

		#region Constructors
		//Constructor to create the column with a TextBox
		/// <summary>
		/// Constructor to create a DataGridKeyTrapTextBoxColumn
		/// </summary>
		public DataGridKeyTrapTextBoxColumn()
		{
			// Use a KeyTrapTextBox in place of the ordinary TextBox   
			_keyTrapTextBox = new KeyTrapTextBox();
			// This is just done to better show the demonstration.
			_keyTrapTextBox.BorderStyle = BorderStyle.None;

			//Assigne the event handler to detect leaving the text box and keypress
			_keyTrapTextBox.Leave += new EventHandler(this.LeaveKeyTrapTextBox);
			_keyTrapTextBox.KeyPress +=  new KeyPressEventHandler(this.TextBoxEditStarted);

		}//End of constructor

		#endregion

		#region KeyPress nad Leave event for text field
		//Method called when a key is pressed on the text field
		private void TextBoxEditStarted(object sender, KeyPressEventArgs e)
		{

			//Mark that data is being edited (Hence changed) and call the according method
			if (_keyTrapTextBox.ReadOnly)
				return;

			_isEditing = true;
			// Tells the grid that the cell has changed, so the grid will later call Commit.
			this.ColumnStartedEditing((Control)sender);
		}

		//Method called when existing the cell. At this stage the new value is set for the cell
		private void LeaveKeyTrapTextBox(object sender, EventArgs e)
		{
			//If the edit is true then assing the data
			if (_isEditing)// Assign text data
			{
				// The box gets its parent only in Edit, so key presses and this write follow an
				// Edit that has set _source and _rowNum.
				this.SetColumnValueAtRow(_source, _rowNum, (object)_keyTrapTextBox.Text );
				_isEditing = false;
				Invalidate();
			}
			_keyTrapTextBox.Hide();
		}

		#endregion

		#region Override methods

		/// <summary>
		/// Over ride the Edit method so that the textbox is initiated as per the data
		/// to be displayed.
		/// </summary>
		/// <param name="source">CurrencyManager associated with the column</param>
		/// <param name="rowNum">Row number of the cell to be edited</param>
		/// <param name="bounds">Bounds of the cell</param>
		/// <param name="readOnly">Editable or read only</param>
		/// <param name="instantText">Text to be displayed as instant</param>
		/// <param name="cellIsVisible">Cell visible or not</param>
		protected override void Edit(CurrencyManager source, int rowNum,
			Rectangle bounds, bool readOnly, string instantText,
			bool cellIsVisible)
		{
			_RowCount = source.Count;
			// The base Edit runs first so that this.TextBox already has the cell's location, size
			// and text when they are copied.
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);

			_rowNum = rowNum;  
			_source = source;

			_keyTrapTextBox.Parent = this.TextBox.Parent;
			_keyTrapTextBox.Location = this.TextBox.Location;
			_keyTrapTextBox.Size = this.TextBox.Size;
			_keyTrapTextBox.Text = this.TextBox.Text;
			_keyTrapTextBox.ReadOnly = readOnly || this.TextBox.ReadOnly;
			this.TextBox.Visible = false;
			_keyTrapTextBox.Visible = true;
			_keyTrapTextBox.BringToFront();

			_keyTrapTextBox.Focus();

		}

		/// <summary>
		/// Override Commit so that if the data is edited it is written to the associated column
		/// </summary>
		/// <param name="dataSource">Data source to commit</param>
		/// <param name="rowNum">Row number to commit</param>
		/// <returns></returns>
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (_isEditing)
			{
				// The flag is cleared before writing, so a later Leave does not write the same
				// text again.
				_isEditing = false;
				SetColumnValueAtRow(dataSource, rowNum, _keyTrapTextBox.Text );
			}
			// Always reports success, even when nothing was edited.
			return true;
		}
		#endregion
	}
	#endregion
}//End of namespaec
