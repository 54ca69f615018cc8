/*
 * Translates an integer word of control-property bits into separate bool WPF dependency properties
 * and back again, and decides which of those properties XAML serialization writes.
 * GetAnalysedAdditionalInfo decodes a word into flags, and GenerateButtonProperty encodes the
 * flags back into a word. Both use the bit values of the private enum. IsInitialized is the shared
 * state that gates everything: encoding returns 0, serialization writes nothing and
 * SetAdditionalInfo copies no flags unless it is true. Decoding only ever turns flags on, so an
 * exact decode of a new word needs a fresh instance or an InitByDefault call first.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace BelteTix
{
	/// <summary>
	/// Holds one bool per bit of the control-property word plus IsInitialized. The bools are stored
	/// as dependency properties so that the overridden ShouldSerializeProperty can pick which of
	/// them XAML output contains.
	/// </summary>
	public class AdditionalInfo : DependencyObject, System.IDisposable // dßrfen nur Properties drinnen sein fÅr die Serialisation
	{
		/// <summary>
		/// Bit values of the integer word handled by GetAnalysedAdditionalInfo and
		/// GenerateButtonProperty. The highest value is 0x02000000, so a word built only from these
		/// bits stays positive and passes the greater-than-zero test in decoding.
		/// </summary>
		private enum EEditPairFlags
		{
			EPF_TYPE_NORMAL = 0x00000001,
			EPF_TYPE_CHECKBOX = 0x00000002,
			EPF_TYPE_RADIO = 0x00000004,
			EPF_TYPE_TEXTRADIO = 0x00000008,
			EPF_INPUTBOX = 0x00000010,
			EPF_LISTBOX = 0x00000020,
			EPF_GROUPBOX = 0x00000040,
			EPF_FORMULA = 0x00000080,
			EPF_ACTIVE_PAGE = 0x00000100,
			EPF_EXTERN_RESPONSE = 0x00000200,
			EPF_EXIT_BUTTON = 0x00000400,
			EPF_COMBOBOX = 0x00000800,
			EPF_INVISIBLE_CELL = 0x00001000,
			EPF_DLGSHEET = 0x00002000,
			/// <summary>
			/// This member has the same value as EPF_FORMULA (0x80). Any word with bit 0x80 set
			/// therefore decodes to Flag_Formula, and also to Flag_AdditCellFlag when EPF_DLGSHEET
			/// is set as well.
			/// </summary>
			EPF_ADDITIONAL_CELL = 0x00000080,
			/// <summary>
			/// From this bit upward, the values line up with the second block of properties, the
			/// ones listed after the German "ZusatzeigenschaftsButtons" comment.
			/// </summary>
			EPF_UNSICHTBAR = 0x00004000,
			EPF_GESPERRT = 0x00008000,
			EPF_GEDRUECKT = 0x00010000,
			EPF_SCROLLEN = 0x00020000,
			EPF_AKTIVIERE_NEXT_CONTROL = 0x00040000,
			EPF_TYPE_RADIO_EX = 0x00080000,
			EPF_PICTURE = 0x00100000,
			EPF_NEXT_DIALOG = 0x00200000,
			EPF_BENUTZERMETHODE = 0x00400000,
			EPF_WDRAWSTYLE = 0x00800000,
			EPF_NO_CLOSE_ON_DLGEXIT = 0x01000000,
			EPF_VARPREVIEWSCALE = 0x02000000
		}

		// Using a DependencyProperty as the backing store.
		// This enables animation, styling, binding, etc...

		public static DependencyProperty IsInitializedProperty = DependencyProperty.Register("IsInitialized", typeof(bool), typeof(AdditionalInfo));

		/// <summary>
		/// Each Register call has no metadata, so every flag defaults to default(bool), which is
		/// false. Each registered name matches its CLR property name except for Flag_Pressed.
		/// ShouldSerializeProperty compares these registered names as strings.
		/// </summary>
		public static DependencyProperty Flag_NormalProperty = DependencyProperty.Register("Flag_Normal", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_CheckBoxProperty = DependencyProperty.Register("Flag_CheckBox", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_Radio_1Property = DependencyProperty.Register("Flag_Radio_1", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_TextRadioProperty = DependencyProperty.Register("Flag_TextRadio", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_InputBoxProperty = DependencyProperty.Register("Flag_InputBox", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_ListBoxProperty = DependencyProperty.Register("Flag_ListBox", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_GroupBoxProperty = DependencyProperty.Register("Flag_GroupBox", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_FormulaProperty = DependencyProperty.Register("Flag_Formula", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_ActivePageProperty = DependencyProperty.Register("Flag_ActivePage", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_ExternalResponseProperty = DependencyProperty.Register("Flag_ExternalResponse", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_ExitButtonProperty = DependencyProperty.Register("Flag_ExitButton", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_ComboBoxProperty = DependencyProperty.Register("Flag_ComboBox", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_InvisibleCellProperty = DependencyProperty.Register("Flag_InvisibleCell", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_SheetProperty = DependencyProperty.Register("Flag_Sheet", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_AdditCellFlagProperty = DependencyProperty.Register("Flag_AdditCellFlag", typeof(bool), typeof(AdditionalInfo));

		// ab hier kommen die ZusatzeigenschaftsButtons
		public static DependencyProperty Flag_InvisibleProperty = DependencyProperty.Register("Flag_Invisible", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_DisabledProperty = DependencyProperty.Register("Flag_Disabled", typeof(bool), typeof(AdditionalInfo));
		/// <summary>
		/// Registered under the name "Pressed", not "Flag_Pressed". ShouldSerializeProperty tests
		/// for "Pressed", so any change to this name must also be made there.
		/// </summary>
		public static DependencyProperty Flag_PressedProperty = DependencyProperty.Register("Pressed", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_ScrollBarProperty = DependencyProperty.Register("Flag_ScrollBar", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_NextControlProperty = DependencyProperty.Register("Flag_NextControl", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_Radio_2Property = DependencyProperty.Register("Flag_Radio_2", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_PictureProperty = DependencyProperty.Register("Flag_Picture", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_NextDialogProperty = DependencyProperty.Register("Flag_NextDialog", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_CustomMethodProperty = DependencyProperty.Register("Flag_CustomMethod", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_WDrawstyleProperty = DependencyProperty.Register("Flag_WDrawstyle", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_NotCloseOnDlgExitFlagProperty = DependencyProperty.Register("Flag_NotCloseOnDlgExitFlag", typeof(bool), typeof(AdditionalInfo));
		public static DependencyProperty Flag_VariablePreviewScaleProperty = DependencyProperty.Register("Flag_VariablePreviewScale", typeof(bool), typeof(AdditionalInfo));

		/// <summary>
		/// Like every property below, this reads and writes its dependency property through
		/// GetValue and SetValue. The (bool) cast cannot fail on an unset property because the
		/// default is false. The U1 attributes marshal the bool as a single byte when it crosses
		/// into native code.
		/// </summary>
		public bool IsInitialized
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(IsInitializedProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(IsInitializedProperty, value); }
		}

		/// <summary>
		/// Corresponds to EPF_TYPE_NORMAL (0x1) in both decoding and encoding.
		/// </summary>
		public bool Flag_Normal
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_NormalProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_NormalProperty, value); }
		}

		public bool Flag_CheckBox
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_CheckBoxProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_CheckBoxProperty, value); }
		}

		public bool Flag_Radio_1
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_Radio_1Property); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_Radio_1Property, value); }
		}

		public bool Flag_TextRadio
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_TextRadioProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_TextRadioProperty, value); }
		}

		public bool Flag_InputBox
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_InputBoxProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_InputBoxProperty, value); }
		}

		public bool Flag_ListBox
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_ListBoxProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_ListBoxProperty, value); }
		}

		public bool Flag_GroupBox
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_GroupBoxProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_GroupBoxProperty, value); }
		}

		public bool Flag_Formula
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_FormulaProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_FormulaProperty, value); }
		}

		public bool Flag_ActivePage
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_ActivePageProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_ActivePageProperty, value); }
		}

		public bool Flag_ExternalResponse
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_ExternalResponseProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_ExternalResponseProperty, value); }
		}

		public bool Flag_ExitButton
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_ExitButtonProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_ExitButtonProperty, value); }
		}

		public bool Flag_ComboBox
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_ComboBoxProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_ComboBoxProperty, value); }
		}

		public bool Flag_InvisibleCell
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_InvisibleCellProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_InvisibleCellProperty, value); }
		}

		public bool Flag_Sheet
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_SheetProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_SheetProperty, value); }
		}

		public bool Flag_AdditCellFlag
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_AdditCellFlagProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_AdditCellFlagProperty, value); }
		}

		// ab hier kommen die ZusatzeigenschaftsButtons
		public bool Flag_Invisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_InvisibleProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_InvisibleProperty, value); }
		}

		public bool Flag_Disabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_DisabledProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_DisabledProperty, value); }
		}

		public bool Flag_Pressed
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_PressedProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_PressedProperty, value); }
		}

		public bool Flag_ScrollBar
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_ScrollBarProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_ScrollBarProperty, value); }
		}

		public bool Flag_NextControl
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_NextControlProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_NextControlProperty, value); }
		}

		public bool Flag_Radio_2
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_Radio_2Property); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_Radio_2Property, value); }
		}

		public bool Flag_Picture
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_PictureProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_PictureProperty, value); }
		}

		public bool Flag_NextDialog
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_NextDialogProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_NextDialogProperty, value); }
		}

		public bool Flag_CustomMethod
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_CustomMethodProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_CustomMethodProperty, value); }
		}

		public bool Flag_WDrawstyle
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_WDrawstyleProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_WDrawstyleProperty, value); }
		}

		public bool Flag_NotCloseOnDlgExitFlag
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_NotCloseOnDlgExitFlagProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_NotCloseOnDlgExitFlagProperty, value); }
		}

		public bool Flag_VariablePreviewScale
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (bool)GetValue(Flag_VariablePreviewScaleProperty); }
			[param: MarshalAs(UnmanagedType.U1)]
			set { SetValue(Flag_VariablePreviewScaleProperty, value); }
		}

        #region Konstruktor
		/// <summary>
		/// Constructor
		/// </summary>
		public AdditionalInfo()
		{
			// Sets IsInitialized and every flag to false as local values, so a new instance
			// encodes to 0 and serializes nothing until a positive word is decoded or an
			// initialized instance is copied in.
			this.InitByDefault();
		}
		#endregion

		#region SetAdditionalInfo
		/// <summary>
		/// Copies the state of another instance into this one. A null argument throws a
		/// NullReferenceException on the first property access.
		/// </summary>
		public void SetAdditionalInfo(AdditionalInfo additionalInfo)
		{
			// When the source is not initialized, only IsInitialized is cleared. The target's
			// flags keep their old values, but encoding and serialization ignore them until
			// IsInitialized becomes true again.
			if (additionalInfo.IsInitialized)
			{
				this.IsInitialized = additionalInfo.IsInitialized;

				// Every flag is copied, including false ones, so after this block the target
				// matches the source exactly. The order of the assignments does not matter because
				// each one writes an independent property.
				this.Flag_Normal = additionalInfo.Flag_Normal;
				this.Flag_CheckBox = additionalInfo.Flag_CheckBox;
				this.Flag_Radio_1 = additionalInfo.Flag_Radio_1;
				this.Flag_TextRadio = additionalInfo.Flag_TextRadio;
				this.Flag_InputBox = additionalInfo.Flag_InputBox;
				this.Flag_ListBox = additionalInfo.Flag_ListBox;
				this.Flag_GroupBox = additionalInfo.Flag_GroupBox;
				this.Flag_Formula = additionalInfo.Flag_Formula;
				this.Flag_ExternalResponse = additionalInfo.Flag_ExternalResponse;
				this.Flag_ActivePage = additionalInfo.Flag_ActivePage;
				this.Flag_ComboBox = additionalInfo.Flag_ComboBox;
				this.Flag_ExitButton = additionalInfo.Flag_ExitButton;
				this.Flag_Sheet = additionalInfo.Flag_Sheet;
				this.Flag_Invisible = additionalInfo.Flag_Invisible;
				this.Flag_Disabled = additionalInfo.Flag_Disabled;
				this.Flag_ScrollBar = additionalInfo.Flag_ScrollBar;
				this.Flag_NextControl = additionalInfo.Flag_NextControl;
				this.Flag_Radio_2 = additionalInfo.Flag_Radio_2;
				this.Flag_Picture = additionalInfo.Flag_Picture;
				this.Flag_NextDialog = additionalInfo.Flag_NextDialog;
				this.Flag_CustomMethod = additionalInfo.Flag_CustomMethod;
				this.Flag_WDrawstyle = additionalInfo.Flag_WDrawstyle;
				this.Flag_InvisibleCell = additionalInfo.Flag_InvisibleCell;
				this.Flag_AdditCellFlag = additionalInfo.Flag_AdditCellFlag;
				this.Flag_Pressed = additionalInfo.Flag_Pressed;
				this.Flag_NotCloseOnDlgExitFlag = additionalInfo.Flag_NotCloseOnDlgExitFlag;
				this.Flag_VariablePreviewScale = additionalInfo.Flag_VariablePreviewScale;
			}
			else
				this.IsInitialized = false;
		}
		#endregion
		/// <summary>
		/// Initialize to default
		/// </summary>
		#region InitByDefault
		public void InitByDefault()
		{
			// Also useful as a reset before GetAnalysedAdditionalInfo, because decoding never
			// clears a flag that an earlier word had set.
			this.IsInitialized = false;

			this.Flag_Normal = false;
			this.Flag_CheckBox = false;
			this.Flag_Radio_1 = false;
			this.Flag_TextRadio = false;
			this.Flag_InputBox = false;
			this.Flag_ListBox = false;
			this.Flag_GroupBox = false;
			this.Flag_Formula = false;
			this.Flag_ExternalResponse = false;
			this.Flag_ActivePage = false;
			this.Flag_ComboBox = false;
			this.Flag_ExitButton = false;
			this.Flag_Sheet = false;
			this.Flag_Invisible = false;
			this.Flag_Disabled = false;
			this.Flag_ScrollBar = false;
			this.Flag_NextControl = false;
			this.Flag_Radio_2 = false;
			this.Flag_Picture = false;
			this.Flag_NextDialog = false;
			this.Flag_CustomMethod = false;
			this.Flag_WDrawstyle = false;
			this.Flag_InvisibleCell = false;
			this.Flag_AdditCellFlag = false;
			this.Flag_Pressed = false;
			this.Flag_NotCloseOnDlgExitFlag = false;
			this.Flag_VariablePreviewScale = false;
		}
		#endregion

		/// <summary>
		/// Get struct with button Properties
		/// </summary>
		#region GetAnalysedAdditionalInfo
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetAnalysedAdditionalInfo(int buttonProperties)
		{
			// Zero and negative words (for example any int with bit 31 set) leave every flag
			// unchanged and only clear IsInitialized, so the method returns false for them.
			if (buttonProperties > 0)
			{
				// This is set before any bit is tested. A positive word that uses only bits
				// outside the enum, such as 0x04000000, still yields true with no flag set.
				this.IsInitialized = true;

				// Each test can only set its flag to true. For example, 0x00008003 sets
				// Flag_Normal, Flag_CheckBox and Flag_Disabled and returns true, but flags already
				// true from an earlier call stay true.
				if ((buttonProperties & (int)EEditPairFlags.EPF_TYPE_NORMAL) != 0)
					this.Flag_Normal = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_TYPE_CHECKBOX) != 0)
					this.Flag_CheckBox = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_TYPE_RADIO) != 0)
					this.Flag_Radio_1 = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_TYPE_TEXTRADIO) != 0)
					this.Flag_TextRadio = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_INPUTBOX) != 0)
					this.Flag_InputBox = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_LISTBOX) != 0)
					this.Flag_ListBox = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_GROUPBOX) != 0)
					this.Flag_GroupBox = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_FORMULA) != 0)
					this.Flag_Formula = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_ACTIVE_PAGE) != 0)
					this.Flag_ActivePage = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_EXTERN_RESPONSE) != 0)
					this.Flag_ExternalResponse = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_EXIT_BUTTON) != 0)
					this.Flag_ExitButton = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_COMBOBOX) != 0)
					this.Flag_ComboBox = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_INVISIBLE_CELL) != 0)
					this.Flag_InvisibleCell = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_DLGSHEET) != 0)
					this.Flag_Sheet = true;
				// Because EPF_ADDITIONAL_CELL equals EPF_FORMULA, the word 0x2080 sets
				// Flag_Formula, Flag_Sheet and Flag_AdditCellFlag. The word 0x0080 on its own sets
				// only Flag_Formula, because the sheet bit is missing.
				if ((buttonProperties & (int)EEditPairFlags.EPF_ADDITIONAL_CELL) > 0 &&
						(buttonProperties & (int)EEditPairFlags.EPF_DLGSHEET) > 0)		// ist ja nur eine Zusatzspalte, wenn auch ein Dlg im Sheet
					this.Flag_AdditCellFlag = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_UNSICHTBAR) != 0)
					this.Flag_Invisible = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_GESPERRT) != 0)
					this.Flag_Disabled = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_GEDRUECKT) != 0)
					this.Flag_Pressed = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_SCROLLEN) != 0)
					this.Flag_ScrollBar = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_AKTIVIERE_NEXT_CONTROL) != 0)
					this.Flag_NextControl = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_TYPE_RADIO_EX) != 0)
					this.Flag_Radio_2 = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_PICTURE) != 0)
					this.Flag_Picture = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_NEXT_DIALOG) != 0)
					this.Flag_NextDialog = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_BENUTZERMETHODE) != 0)
					this.Flag_CustomMethod = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_WDRAWSTYLE) != 0)
					this.Flag_WDrawstyle = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_NO_CLOSE_ON_DLGEXIT) != 0)
					this.Flag_NotCloseOnDlgExitFlag = true;
				if ((buttonProperties & (int)EEditPairFlags.EPF_VARPREVIEWSCALE) != 0)
					this.Flag_VariablePreviewScale = true;
			}
			else
				this.IsInitialized = false;

			// Returns the gate rather than whether any flag was recognised, so callers learn only
			// whether the word was positive.
			return this.IsInitialized;
		}
		#endregion

		/// <summary>
		/// Generate ButtonProperty from  Struct
		/// </summary>
		#region GenerateButtonProperty
		public int GenerateButtonProperty()
		{
			// Stays 0 when IsInitialized is false, whatever the flags say. Decoding also treats 0
			// as not initialized, so an uninitialized instance survives an encode–decode round
			// trip as uninitialized.
			int returnValue = 0;

			if (this.IsInitialized)
			{
				// This plain assignment is correct only because it runs first, while returnValue
				// is still 0. Moving it below any of the |= steps would erase the bits set before
				// it.
				returnValue = this.Flag_Normal ? (int)EEditPairFlags.EPF_TYPE_NORMAL : returnValue;
				if (this.Flag_CheckBox)
					returnValue |= (int)EEditPairFlags.EPF_TYPE_CHECKBOX;
				if (this.Flag_Radio_1)
					returnValue |= (int)EEditPairFlags.EPF_TYPE_RADIO;
				if (this.Flag_TextRadio)
					returnValue |= (int)EEditPairFlags.EPF_TYPE_TEXTRADIO;
				if (this.Flag_InputBox)
					returnValue |= (int)EEditPairFlags.EPF_INPUTBOX;
				if (this.Flag_ListBox)
					returnValue |= (int)EEditPairFlags.EPF_LISTBOX;
				if (this.Flag_GroupBox)
					returnValue |= (int)EEditPairFlags.EPF_GROUPBOX;
				if (this.Flag_Formula)
					returnValue |= (int)EEditPairFlags.EPF_FORMULA;
				if (this.Flag_ActivePage)
					returnValue |= (int)EEditPairFlags.EPF_ACTIVE_PAGE;
				if (this.Flag_ExternalResponse)
					returnValue |= (int)EEditPairFlags.EPF_EXTERN_RESPONSE;
				if (this.Flag_ExitButton)
					returnValue |= (int)EEditPairFlags.EPF_EXIT_BUTTON;
				if (this.Flag_ComboBox)
					returnValue |= (int)EEditPairFlags.EPF_COMBOBOX;
				if (this.Flag_InvisibleCell)
					returnValue |= (int)EEditPairFlags.EPF_INVISIBLE_CELL;
				if (this.Flag_Sheet)
					returnValue |= (int)EEditPairFlags.EPF_DLGSHEET;
				// Sets both EPF_ADDITIONAL_CELL and EPF_DLGSHEET, because decoding restores
				// Flag_AdditCellFlag only when both bits are present. For example,
				// Flag_AdditCellFlag alone encodes to 0x2080, which decodes back with Flag_Formula
				// and Flag_Sheet true as well.
				if (this.Flag_AdditCellFlag)
					returnValue |= (int)(EEditPairFlags.EPF_ADDITIONAL_CELL | EEditPairFlags.EPF_DLGSHEET);
				if (this.Flag_Invisible)
					returnValue |= (int)EEditPairFlags.EPF_UNSICHTBAR;
				if (this.Flag_Disabled)
					returnValue |= (int)EEditPairFlags.EPF_GESPERRT;
				if (this.Flag_Pressed)
					returnValue |= (int)EEditPairFlags.EPF_GEDRUECKT;
				if (this.Flag_ScrollBar)
					returnValue |= (int)EEditPairFlags.EPF_SCROLLEN;
				if (this.Flag_NextControl)
					returnValue |= (int)EEditPairFlags.EPF_AKTIVIERE_NEXT_CONTROL;
				if (this.Flag_Radio_2)
					returnValue |= (int)EEditPairFlags.EPF_TYPE_RADIO_EX;
				if (this.Flag_Picture)
					returnValue |= (int)EEditPairFlags.EPF_PICTURE;
				if (this.Flag_NextDialog)
					returnValue |= (int)EEditPairFlags.EPF_NEXT_DIALOG;
				if (this.Flag_CustomMethod)
					returnValue |= (int)EEditPairFlags.EPF_BENUTZERMETHODE;
				if (this.Flag_WDrawstyle)
					returnValue |= (int)EEditPairFlags.EPF_WDRAWSTYLE;
				if (this.Flag_NotCloseOnDlgExitFlag)
					returnValue |= (int)EEditPairFlags.EPF_NO_CLOSE_ON_DLGEXIT;
				if (this.Flag_VariablePreviewScale)
					returnValue |= (int)EEditPairFlags.EPF_VARPREVIEWSCALE;
			}
			// For example, with IsInitialized, Flag_Radio_1 and Flag_Picture true and every other
			// flag false, the result is 0x4 | 0x100000 = 0x100004.
			return returnValue;
		}
		#endregion

		#region ShouldSerializeProperty
		/// <summary>
		/// Lets the owning ControlProperty ask the same question for its BP_AdditionalInfo, since
		/// the override itself is protected.
		/// </summary>
		internal bool ShouldSerializeAdditionalProperty(DependencyProperty dp)
		{
			// Returns exactly what the override returns, so it is subject to the same
			// IsInitialized gate and the same name table.
			return ShouldSerializeProperty(dp);
		}

		/// <summary>
		/// WPF's XAML serializer calls this for each dependency property to decide whether to write
		/// its value. The override keeps the output to IsInitialized plus the flags that are true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool ShouldSerializeProperty(DependencyProperty dp)
		{
			// serialize depencenyProperty ony if initialized
			if (!this.IsInitialized)

				return false;
			else
			{
				#region ZusatzEigenschaften
				// Written whenever the instance is initialized, so serialized output marks it as
				// initialized even when every flag is false.
				if (dp.Name == "IsInitialized")
				{
					GC.KeepAlive(this);
					return (true);
				}
				// Each flag is written only while it is true. An omitted flag reads back as its
				// default of false, which gives the same decoded state.
				if (dp.Name == "Flag_Normal")
				{
					GC.KeepAlive(this);
					return (Flag_Normal);
				}
				if (dp.Name == "Flag_CheckBox")
				{
					GC.KeepAlive(this);
					return (Flag_CheckBox);
				}
				if (dp.Name == "Flag_Radio_1")
				{
					GC.KeepAlive(this);
					return (Flag_Radio_1);
				}
				if (dp.Name == "Flag_TextRadio")
				{
					GC.KeepAlive(this);
					return (Flag_TextRadio);
				}
				if (dp.Name == "Flag_InputBox")
				{
					GC.KeepAlive(this);
					return (Flag_InputBox);
				}
				if (dp.Name == "Flag_ListBox")
				{
					GC.KeepAlive(this);
					return (Flag_ListBox);
				}
				if (dp.Name == "Flag_GroupBox")
				{
					GC.KeepAlive(this);
					return (Flag_GroupBox);
				}
				if (dp.Name == "Flag_Formula")
				{
					GC.KeepAlive(this);
					return (Flag_Formula);
				}
				if (dp.Name == "Flag_ActivePage")
				{
					GC.KeepAlive(this);
					return (Flag_ActivePage);
				}
				if (dp.Name == "Flag_ExternalResponse")
				{
					GC.KeepAlive(this);
					return (Flag_ExternalResponse);
				}
				if (dp.Name == "Flag_ExitButton")
				{
					GC.KeepAlive(this);
					return (Flag_ExitButton);
				}
				if (dp.Name == "Flag_ComboBox")
				{
					GC.KeepAlive(this);
					return (Flag_ComboBox);
				}
				if (dp.Name == "Flag_InvisibleCell")
				{
					GC.KeepAlive(this);
					return (Flag_InvisibleCell);
				}
				if (dp.Name == "Flag_Sheet")
				{
					GC.KeepAlive(this);
					return (Flag_Sheet);
				}
				if (dp.Name == "Flag_AdditCellFlag")
				{
					GC.KeepAlive(this);
					return (Flag_AdditCellFlag);
				}
				if (dp.Name == "Flag_Invisible")
				{
					GC.KeepAlive(this);
					return (Flag_Invisible);
				}
				if (dp.Name == "Flag_Disabled")
				{
					GC.KeepAlive(this);
					return (Flag_Disabled);
				}
				// Matches the registered name "Pressed", not the CLR property name Flag_Pressed.
				if (dp.Name == "Pressed")
				{
					GC.KeepAlive(this);
					return (Flag_Pressed);
				}
				if (dp.Name == "Flag_ScrollBar")
				{
					GC.KeepAlive(this);
					return (Flag_ScrollBar);
				}
				if (dp.Name == "Flag_NextControl")
				{
					GC.KeepAlive(this);
					return (Flag_NextControl);
				}
				if (dp.Name == "Flag_Radio_2")
				{
					GC.KeepAlive(this);
					return (Flag_Radio_2);
				}
				if (dp.Name == "Flag_Picture")
				{
					GC.KeepAlive(this);
					return (Flag_Picture);
				}
				if (dp.Name == "Flag_NextDialog")
				{
					GC.KeepAlive(this);
					return (Flag_NextDialog);
				}
				if (dp.Name == "Flag_CustomMethod")
				{
					GC.KeepAlive(this);
					return (Flag_CustomMethod);
				}
				if (dp.Name == "Flag_WDrawstyle")
				{
					GC.KeepAlive(this);
					return (Flag_WDrawstyle);
				}
				if (dp.Name == "Flag_NotCloseOnDlgExitFlag")
				{
					GC.KeepAlive(this);
					return (Flag_NotCloseOnDlgExitFlag);
				}
				if (dp.Name == "Flag_VariablePreviewScale")
				{
					GC.KeepAlive(this);
					return (Flag_VariablePreviewScale);
				}
				#endregion
				// Any registered name not listed above is never serialized. A newly registered
				// flag therefore needs its own name check here, or it will be dropped from the
				// XAML output.
				return false;
			}
		}

		#endregion

		#region Dispose
		/// <summary>
		/// Virtual so that derived classes can add their own cleanup. Managed cleanup runs only
		/// when disposing is true, which is the case when the call comes from the public Dispose.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
				this.DisposeManaged();
		}

		public void Dispose()
		{
			// Runs the cleanup first. SuppressFinalize then tells the garbage collector that this
			// object needs no finalizer pass.
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
			return;
		}

		private void DisposeManaged()
		{
		}
		#endregion
	}
}
