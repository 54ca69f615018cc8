/*
 * Carries a document ID and two native pointers in one object, and defines an attribute that a
 * class uses to state which of those resources it needs. WpfControlInitObject's values are set
 * through its constructors or properties, or copied from another instance by the copy constructor
 * or op_Assign. RequiresResourcesAttribute's static constants 1, 2 and 4 are each a distinct bit,
 * so OR-ing them gives distinct values (for example 1 | 4 = 5).
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Runtime.CompilerServices;

namespace BelteTix
{
	public class WpfControlInitObject
	{
		/// <summary>
		/// Set to -1 by the parameterless constructor.
		/// </summary>
		int m_DormerioDocID;
		IntPtr m_DormerioStwPointer;
		IntPtr m_DormerioArrayDataPointer;

		/// <summary>
		/// Copies all three fields, so both objects hold the same pointer addresses and refer to
		/// the same native memory.
		/// </summary>
		public WpfControlInitObject(WpfControlInitObject source)
		{
	        m_DormerioDocID = source.m_DormerioDocID;
            m_DormerioStwPointer = source.m_DormerioStwPointer;
            m_DormerioArrayDataPointer = source.m_DormerioArrayDataPointer;
			GC.KeepAlive(this);
		}

		public WpfControlInitObject(int dormerioDocID, IntPtr dormerioStwPointer, IntPtr dormerioArrayDataPointer)
		{
	        m_DormerioDocID = dormerioDocID;
            m_DormerioStwPointer = dormerioStwPointer;
            m_DormerioArrayDataPointer = dormerioArrayDataPointer;
		}
		/// <summary>
		/// Default state is ID -1 with both pointers IntPtr.Zero.
		/// </summary>
		public WpfControlInitObject()
		{
			m_DormerioDocID = -1;
			m_DormerioStwPointer = IntPtr.Zero;
			m_DormerioArrayDataPointer = IntPtr.Zero;
		}
		/// <summary>
		/// Overwrites this instance's fields in place, so every existing reference to it sees the
		/// copied values; a null source throws NullReferenceException.
		/// </summary>
		public void op_Assign(WpfControlInitObject source)
		{
			m_DormerioDocID = source.m_DormerioDocID;
			m_DormerioStwPointer = source.m_DormerioStwPointer;
			m_DormerioArrayDataPointer = source.m_DormerioArrayDataPointer;

			GC.KeepAlive(this);
		}
		public int DormerioDocID
		{
			get
			{
				return m_DormerioDocID;
			}
			set
			{
				m_DormerioDocID = value;
			}
		}
		public IntPtr DormerioStwPointer
		{
			get
			{
				return m_DormerioStwPointer;
			}
			set
			{
				m_DormerioStwPointer = value;
			}
		}
		public IntPtr DormerioArrayDataPointer
		{
			get
			{
				return m_DormerioArrayDataPointer;
			}
			set
			{
				m_DormerioArrayDataPointer = value;
			}

		}
	};

	/// <summary>
	/// AllowMultiple lets one class carry several of these, each naming one needed resource type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequiresResourcesAttribute: Attribute
	{
		public static int DocumentID;
		public static int StwPointer;
		public static int ArrayDataPointer;

		int m_NeededResourceType;

		/// <summary>
		/// Runs before the first use of the type, so the three constants are set by the time any
		/// code reads them.
		/// </summary>
		static RequiresResourcesAttribute()
		{
			ArrayDataPointer = 4;
			StwPointer = 2;
			DocumentID = 1;
		}

		/// <summary>
		/// Stores the value unchecked, so it need not match one of the static constants.
		/// </summary>
		public RequiresResourcesAttribute(int neededResourceType)
		{
			m_NeededResourceType = neededResourceType;
		}
		public int NeededResourceType
		{
			get
			{
				return m_NeededResourceType;
			}
		}

	};
}
