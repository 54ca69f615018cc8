using System;
using System.Windows.Interop;


namespace BelteTix
{
	/// <summary>
	/// Wraps an HwndSource so that its window handle can be consumed
	/// through the IHwndSourceWrapper interface.
	/// </summary>
	public class HwndSourceWrapper : IHwndSourceWrapper, IDisposable
	{
		private HwndSource m_HwndSource;

		/// <summary>
		/// Returns a null pointer while no source is held or after Dispose.
		/// </summary>
		public virtual unsafe WindowHandle* GetHwnd()
		{
			IntPtr windowHandle;

			if(m_HwndSource != null)
			{
				windowHandle = m_HwndSource.Handle;
			}
			else
			{
				windowHandle = IntPtr.Zero;
			}

			return (WindowHandle*)(windowHandle.ToPointer());
		}


		//----------------------------------------------------------------------------
		/// <summary>
		/// Creates the wrapped source (a source held before is disposed); the wrapper owns it.
		/// </summary>
		public virtual HwndSource Create(HwndSourceParameters parameters)
		{
			DisposeComponents();
			m_HwndSource = new HwndSource(parameters);
			return m_HwndSource;
		}

		//----------------------------------------------------------------------------
		public virtual bool IsValid()
		{
			return (m_HwndSource !=null);
		}

		//----------------------------------------------------------------------------
		#region IDisposable

		 
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{ DisposeComponents(); }
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// Dispose components that hold valuable ressources
		/// </summary>
		void DisposeComponents()
		{
			if(m_HwndSource != null)
			{
				m_HwndSource.Dispose();
			}
			// Clearing the field makes IsValid false and lets Dispose be called again without
			// error.
			m_HwndSource = null;
		}
		#endregion IDisposable
	}

}
