/*
 * Carries a height element's top and bottom level settings into a native height dialog and back
 * out again. The constructor copies every argument into private fields. The public properties
 * expose these values so the caller can read the edited result. HeightLevelTopBottomControl fills
 * the constructor from its own dependency properties and writes these properties back with
 * SetCurrentValue, but only when ShowDialog returns true. Three private static methods map a
 * HeightDialogId to the numbers that identify a dialog, and each has a fallback for any id other
 * than the two named ones.
 */
using System;

using WpfDialogService.Library;

namespace BelteTix
{
	public class HeightLevelTopBottomDialogWrapper : NativeDialogStarter
	{
		#region Private fields

		private double			m_pMaxEditableHeight;
		private double			m_pTopOffset;
		private LevelDependencyEnum m_pTopLevelDependency;
		private HeightMeasureMethodEnum m_pTopMeasureMethod;
		private int				m_pTopLevelId;
		private Guid			m_pTopModelGuid;
		private double			m_pBottomOffset;
		private HeightMeasureMethodEnum	m_pBottomMeasureMethod;
		private LevelDependencyEnum m_pBottomLevelDependency;
		private int				m_pBottomLevelId;
		private Guid			m_pBottomModelGuid;
		private KniestKamin			m_KniestKamin;// Kniest Kamin settings

		/// <summary>
		/// These three are set once by the constructor and no property exposes them, so unlike the
		/// fields above they only flow into the wrapper and are never read back by the caller.
		/// </summary>
		private bool m_IsEditableHeightEnabled;
		private HeightDialogId m_HeightDialogId;

		private WpfControlInitObject m_InitObject;

		#endregion
		#region Public properties

		/// <summary>
		/// Maximum height for changing. Could not set higher height.
		///	If set to 0 or less no check will be made.
		/// </summary>
		public double MaxEditableHeight
		{
			get { return m_pMaxEditableHeight; }
			set { m_pMaxEditableHeight = value; }
		}

		public double TopOffset
		{
			get { return m_pTopOffset; }
			set { m_pTopOffset = value; }
		}
		public LevelDependencyEnum TopLevelDependency
		{
			get { return m_pTopLevelDependency; }
			set { m_pTopLevelDependency = value; }
		}
		public HeightMeasureMethodEnum TopMeasureMethod
		{
			get { return m_pTopMeasureMethod; }
			set { m_pTopMeasureMethod = value; }
		}
		public int TopLevelId
		{
			get { return m_pTopLevelId; }
			set { m_pTopLevelId = value; }
		}
		public Guid TopModelGuid
		{
			get { return m_pTopModelGuid; }
			set { m_pTopModelGuid = value; }
		}
		public double BottomOffset
		{
			get { return m_pBottomOffset; }
			set { m_pBottomOffset = value; }
		}
		public HeightMeasureMethodEnum BottomMeasureMethod
		{
			get { return m_pBottomMeasureMethod; }
			set { m_pBottomMeasureMethod = value; }
		}
		public LevelDependencyEnum BottomLevelDependency
		{
			get { return m_pBottomLevelDependency; }
			set { m_pBottomLevelDependency = value; }
		}
		public int BottomLevelId
		{
			get { return m_pBottomLevelId; }
			set { m_pBottomLevelId = value; }
		}
		public Guid BottomModelGuid
		{
			get { return m_pBottomModelGuid; }
			set { m_pBottomModelGuid = value; }
		}
		public KniestKamin KniestKamin
		{
			get { return m_KniestKamin; }
			set { m_KniestKamin = value; }
		}

		#endregion
		#region Constructor

		/// <summary>
		/// The top and bottom parameters come in different orders. For the top, the level
		/// dependency comes before the measure method; for the bottom, it comes after. The two
		/// enums are distinct types, so a swap fails to compile, but the caller's argument order
		/// must still follow this list.
		/// </summary>
		public HeightLevelTopBottomDialogWrapper(WpfControlInitObject initObject,
			bool isEditableHeightEnabled,
			HeightDialogId heightDialogId,
			double maxEditableHeight,
			double topOffset, 
			LevelDependencyEnum topLevelDependency,
			HeightMeasureMethodEnum topMeasureMethod,
			int topLevelId, 
			Guid topModelGuid, 
			double bottomOffset, 
			HeightMeasureMethodEnum bottomMeasureMethod,
			LevelDependencyEnum bottomLevelDependency,
			int bottomLevelID,
			Guid bottomModelGuid,
			KniestKamin kniestKamin)
		{
			m_IsEditableHeightEnabled = isEditableHeightEnabled;
			m_HeightDialogId = heightDialogId;
			m_InitObject = initObject;

			// The properties only store what they are given, so nothing is checked here. For
			// example, a MaxEditableHeight of 0 or less is kept unchanged.
			MaxEditableHeight = maxEditableHeight;
			TopOffset = topOffset;
			TopLevelDependency = topLevelDependency;
			TopMeasureMethod = topMeasureMethod;
			TopLevelId = topLevelId;
			TopModelGuid = topModelGuid;

			BottomOffset = bottomOffset;
			BottomMeasureMethod = bottomMeasureMethod;
			BottomLevelDependency = bottomLevelDependency;
			BottomLevelId = bottomLevelID;
			BottomModelGuid = bottomModelGuid;
			// KniestKamin is passed through unchanged so the control can write the edited value
			// back after confirmation.
			KniestKamin = kniestKamin;
		}

		#endregion
		#region Private static methods

		/// <summary>
		/// Convert height dialog id to height dialog tbNr
		/// </summary>
		/// <param name="heightDialogId">Height dialog id</param>
		/// <returns>Height dialog dlg file TbNr</returns>
		private static int HeightDialogIdToHeightDialogTbNr(HeightDialogId heightDialogId)
		{
			// The slope id gives 5 and the horizontal id gives 1. Any other id, such as Default,
			// falls through to 5, the same result as the slope dialog.
			switch (heightDialogId)
			{
				case HeightDialogId.Dialog_5_22_MT_Skeleton_Slope:
					return 5;
				case HeightDialogId.Dialog_1_28_MT_Skeleton_Horizontal:
					return 1;
			}
			return 5;
		}

		/// <summary>
		/// Convert height dialog id to dialog ResID
		/// </summary>
		/// <param name="heightDialogId">Height dialog id</param>
		/// <returns>Height dialog dlg file ResId</returns>
		private static int HeightDialogIdToHeightDialogFolgeNr(HeightDialogId heightDialogId)
		{
			// The slope id gives 22 and the horizontal id gives 28. Any other id, such as Default,
			// gives 19, which matches neither named dialog.
			switch (heightDialogId)
			{
				case HeightDialogId.Dialog_5_22_MT_Skeleton_Slope:
					return 22;
				case HeightDialogId.Dialog_1_28_MT_Skeleton_Horizontal:
					return 28;
			}
			return 19;
		}

		/// <summary>
		/// Convert height dialog id to height dialog DlgMakrotype
		/// </summary>
		/// <param name="heightDialogId">Height dialog id</param>
		/// <returns>Height dialog dlg file MT-Number</returns>
		private static int HeightDialogIdToHeightDialogDlgMakrotype(HeightDialogId heightDialogId)
		{
			// The slope id gives 1087 and the horizontal id gives 1088. Any other id falls back to
			// 5.
			switch (heightDialogId)
			{
				case HeightDialogId.Dialog_5_22_MT_Skeleton_Slope:
					return 1087;
				case HeightDialogId.Dialog_1_28_MT_Skeleton_Horizontal:
					return 1088;
			}
			return 5;
		}
		#endregion
	}
}
