/*
 * Gives hosted Win32 windows visitor, text and type hooks, whose defaults are an accept that does
 * nothing, "Win32HostedWindow" and AllWIN_NONE.
 */
using System;
using System.Windows;

public abstract class Win32HostedWindow : Win32BasicHostedWindow, INemMaskeWpfControl
{
    public virtual void accept(INemMaskeWpfVisitor visitor) 
    { 
    }
	public virtual String	GetText()
	{
		return "Win32HostedWindow";
	}
	public virtual AllWIN_TypeItem GetDormerioType()
	{
        return AllWIN_TypeItem.AllWIN_NONE;
	}
}
