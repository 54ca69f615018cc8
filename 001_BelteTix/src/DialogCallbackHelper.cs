/*
 * Defines two attributes that store an ordinal and a marshaller-class location string, and a
 * disposable helper holding an event name, a native event-handler-helper pointer and a marshaller.
 * The constructor stores its arguments, then calls init, which numbers the helper from a static
 * counter. Dispose() calls Dispose(true), which reaches ReleaseResources, then suppresses
 * finalization.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Runtime.CompilerServices;

// marshalling attributes
 	public sealed class VisibleToNativeHandlersAttribute: System.Attribute
				{
					int m_Ordinal;

					public VisibleToNativeHandlersAttribute(int ordinal)
					{
						m_Ordinal = ordinal;
					}

					public int GetOrdinal()
					{
						return m_Ordinal;
					}
				};

// marshaller location
 	public sealed class MarshallerClassLocationAttribute: System.Attribute
				{
					string m_LocationOfMarshallerClass;

					public MarshallerClassLocationAttribute(string classLocation)
					{
						m_LocationOfMarshallerClass = classLocation;
					}

					public string GetClassLocationString()
					{
						return m_LocationOfMarshallerClass;
					}
				};

			internal unsafe partial class DialogCallbackHelper : System.IDisposable
			{
				string m_pEventName;
				IEventHandlerHelper *m_pEventHandlerHelper;
				IElsatraNativeDataMarshaller m_pMarshaller;

				/// <summary>
				/// Shared by all instances and only ever incremented, so IDs are not reused after
				/// disposal.
				/// </summary>
				static int m_InstancesCount = 0;
				int m_InstanceId;

					public DialogCallbackHelper(string pEventName
										,IEventHandlerHelper *pEventHandlerHelper
										,IElsatraNativeDataMarshaller pMarshaller)
					{
						m_pEventName = pEventName;
						// The callback starts null; this constructor sets no callback.
						m_pEventCallbackFunction = null;
						m_pEventHandlerHelper = pEventHandlerHelper;
						m_pMarshaller = pMarshaller;

						init();
					}

				public string GetEventName()
					{
						return m_pEventName;
					}

				public int InstanceId
					{
						get
						{
							return this.m_InstanceId;
						}
					}

				/// <summary>
				/// Increments before assigning, so IDs start at 1: the first helper gets 1, the
				/// third gets 3.
				/// </summary>
				void init()
					{
						m_InstancesCount++;
						m_InstanceId = m_InstancesCount;
					}

				/// <summary>
				/// ReleaseResources runs only when disposing is true; a call with false does
				/// nothing.
				/// </summary>
				protected virtual void Dispose(bool disposing)
				{
					if(disposing)
					{
						ReleaseResources();
					}
				}

				public void Dispose()
				{
					this.Dispose(true);
					System.GC.SuppressFinalize(this); // stop the garbage collector from calling the finalizer
					System.GC.KeepAlive(this); // informs the garbage collector that the object should not be collected
					// by itself before this method is called...
				}

			};
