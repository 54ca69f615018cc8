using System;

			internal unsafe partial class DialogCallbackHelper
			{
				/// <summary>
				/// The handler attached for the event named m_pEventName; null until one is attached.
				/// </summary>
				Delegate m_pEventCallbackFunction;

				/// <summary>
				/// Drops the handler, the native helper pointer and the marshaller. The native helper is
				/// not deleted here: this class does not create it.
				/// </summary>
				void ReleaseResources()
				{
					m_pEventCallbackFunction = null;
					m_pEventHandlerHelper = null;
					m_pMarshaller = null;
				}
			};
