/*
 * Loads a class at run time from an assembly found by its base name, creates one instance of it,
 * and then drives that instance only by reflection, calling public methods and setting or reading
 * public properties by name. The constructor stores the Type and the instance, and CallMethod, Set
 * and Get act on that pair. CallMethod keeps its return value for GetResult to read. Failures in
 * these calls are shown in a message box and reported as false or null instead of being thrown.
 */
#define DEBUG

using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows;

class LooselyCoupledCaller
{
    private Type m_pLooselyCoupledType;
    private Object m_pCreatedInstance;
    private Object m_pResultOfMethodCall;

    public LooselyCoupledCaller(string pAssemblyName, string pTypeNameToCreate)
    {
        Assembly pAssem = null;
        FileNotFoundException pTypeNotFoundEx = null;

        pAssem = null;
        m_pCreatedInstance = null;

        string pFullPathAssemblyName = LooselyCoupledCaller.FindAssemblyFullPathFromBaseName(pAssemblyName);

        AssemblyName aName = null;
        try
        {
            aName = AssemblyName.GetAssemblyName(pFullPathAssemblyName);
            pAssem = Assembly.Load(aName);
        }
        catch (FileNotFoundException ex)
        {
            // A missing file is only logged, not thrown, so the object is still built with a null
            // type and instance.
            pTypeNotFoundEx = ex;
            Debug.WriteLine(pTypeNotFoundEx.Message);
            pAssem = null;
        }

        try
        {
            if (pAssem != null && !string.IsNullOrEmpty(pTypeNameToCreate))
            {
                // With throwOnError false, an unknown name gives null instead of an exception. The
                // assert below then reports it, since DEBUG is defined at the top.
                Type pType = pAssem.GetType(pTypeNameToCreate, false);
                m_pLooselyCoupledType = pType;
                if (pType != null)
                {
                    m_pCreatedInstance = pAssem.CreateInstance(pType.FullName);
                }
                Debug.Assert(m_pLooselyCoupledType != null, string.Format("LooselyCoupledCaller couldn't load {0} from {1}", pTypeNameToCreate, pFullPathAssemblyName));
            }
        }
        catch(Exception Ex)
        {
            // Errors here are logged and rethrown, unlike a missing file above. IterateExceptions
            // prints the whole inner-exception chain without the language-settings box. typeName
            // stays empty when GetType itself failed.
            string typeName = string.Empty;
            var pType = m_pLooselyCoupledType;
            if (pType != null)
            {
                typeName = pType.FullName;
            }

            Console.WriteLine("LooselyCoupledCaller - Assembly:" + pFullPathAssemblyName + ", TypeName: " + pTypeNameToCreate + "/" + typeName);

            ExceptionHelper.IterateExceptions(Ex, true, false, null, 0);

            throw;
        }

        GC.KeepAlive(this);
    }


    public LooselyCoupledCaller()
    {
    }

    public Object GetInstanceCreated()
    {
        return m_pCreatedInstance;
    }

    public bool CallMethod(string methodName, object[] pArgs)
    {
        bool success = false;
        // Cleared first, so after a failed call GetResult returns null rather than an older value.
        m_pResultOfMethodCall = null;
        if (m_pLooselyCoupledType != null && m_pCreatedInstance != null)
        {
            try
            {
                do
                {
                    var pType = m_pLooselyCoupledType;
                    // An exception thrown inside the target method arrives wrapped in a
                    // TargetInvocationException, and the box shows that outer message.
                    m_pResultOfMethodCall = pType.InvokeMember(
                                    methodName,
                                    BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public,
                                    null,
                                    m_pCreatedInstance,
                                    pArgs
                                );
                    success = true;
                } while (false);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }

            GC.KeepAlive(this);
            return success;
        }
        return false;   // Failed
    }

    public Object GetResult()
    {
        return m_pResultOfMethodCall;
    }

    public bool Set(string propertyName, object propertyValue)
    {
        object[] pArgs;
        bool success = false;
        // This also clears the last CallMethod result. With no type loaded, InvokeMember is called
        // on null, and that exception lands in the message box and gives false.
        m_pResultOfMethodCall = null;

        try
        {
            do
            {
                pArgs = new object[1];
                pArgs[0] = propertyValue;

                m_pLooselyCoupledType.InvokeMember(
                                propertyName,
                                BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty,
                                null,
                                m_pCreatedInstance,
                                pArgs
                            );
                success = true;
            } while (false);
        }
        catch (Exception Ex)
        {
            MessageBox.Show(Ex.Message);
        }

        GC.KeepAlive(this);
        return success;
    }

    public object Get(string propertyName)
    {
        // Null comes back both for a property that is null and for a failed lookup, so a null
        // result alone cannot tell them apart.
        object propRetVal = null;

        try
        {
            do
            {
                propRetVal = m_pLooselyCoupledType.InvokeMember(
                                propertyName,
                                BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty,
                                null,
                                m_pCreatedInstance,
                                null);
            } while (false);
        }
        catch (System.Exception Ex)
        {
            MessageBox.Show(Ex.Message);
        }

        GC.KeepAlive(this);
        return propRetVal;
    }

    public static bool SafeCall(LooselyCoupledCaller pCallerInstance, string methodName, params object[] pArgs)
    {
        // Short-circuits on a null caller. params lets arguments be listed inline, so SafeCall(c,
        // name, 1, 2) passes an array of two.
        return pCallerInstance != null && pCallerInstance.CallMethod(methodName, pArgs);
    }

    public static string FindAssemblyFullPathFromBaseName(string dllFileBaseName)
    {
        string locationPath = Module1.getFullPathForDll(dllFileBaseName);

        // If no file is at that path, the extension is cut and D.dll appended, so Foo.dll becomes
        // FooD.dll. The fallback is returned without checking that it exists.
        if (!File.Exists(locationPath))
        {
            int extensionIndex = locationPath.LastIndexOf('.');
            if (extensionIndex != -1)
            {
                locationPath = locationPath.Substring(0, extensionIndex);
            }
            locationPath = string.Format("{0}D.dll", locationPath);
        }

        return locationPath;
    }
}
