using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;

using System.Collections.Generic;


using System.Runtime.InteropServices;

using BelteTix;

/// <summary>
/// Tool for generating source code on the fly
/// </summary>
internal class CNemWpfMaskeCodeGenerator : IDisposable
{
    /// <summary>
    /// Data associated to a certain dialog page. The combination of DialogId with a control name is a unique
    /// identifier over the whole Allplan ObvoNia platform
    /// </summary>
    private struct DialogId
        {
        // TableId: id of Tabellentabelle, Sequence: Fensterfolge id inside Tabellentabelle
        public int TableId, Sequence;
        }
        
    /// <summary>
    /// Dialog pages listed here are skipped by GenerateCodeOfWpfWindow; duplicates are never added
    /// because Register checks Contains first.
    /// </summary>
    private List<DialogId> m_pCodeNotToBeGenerated;

    private static CNemWpfMaskeCodeGenerator m_pTheOnlyInstance;

    /// <summary>
    /// Own implementation of singleton pattern
    /// </summary>
    public static CNemWpfMaskeCodeGenerator instance()
    {
        // Lazy creation is not locked, so two threads calling this first at the same moment could
        // each build an instance.
        if (m_pTheOnlyInstance == null)
        {
            m_pTheOnlyInstance = new CNemWpfMaskeCodeGenerator();
        }

        return m_pTheOnlyInstance;
    }

    /// <summary>
    /// Supress this class from code generation for a certain dialog. This
    /// function can be used if the code manually edited and compiled for a certain dialog. 
    /// </summary>
    /// <param name="t">Tabelle id</param>
    /// <param name="f">Folge id</param>
    /// <returns>always true</returns>
    public bool RegisterAlreadyExistingCode(int t, int f)
    {
        DialogId rItem = new DialogId();
        rItem.TableId = t;
        rItem.Sequence = f;
        // DialogId is a struct, so Contains and Remove compare TableId and Sequence by value; a
        // new struct with the same numbers matches an earlier entry.
        if (!m_pCodeNotToBeGenerated.Contains(rItem))
        {
        	m_pCodeNotToBeGenerated.Add(rItem);
        }

        GC.KeepAlive(this);

        return true;
   }

    /// <summary>
    /// Opposite of RegisterAlreadyExistingCode: code generation should be enabled for the dialog page identified by
    /// t and f.
    /// </summary>
    /// <param name="t">Tabelid</param>
    /// <param name="f">Folgeid</param>
    /// <returns>false if dialog page was not registered by RegisterAlreadyExistingCode()</returns>
    public bool UnregisterAlreadyExistingCode(int t, int f)
       {
        DialogId rItem = new DialogId();
        rItem.TableId = t;
        rItem.Sequence = f;

       	// Remove returns false when the pair was never registered, and that result is passed on to
       	// the caller.
       	bool bRetCode = m_pCodeNotToBeGenerated.Remove(rItem);

        GC.KeepAlive(this);

        return bRetCode;
	}

    public bool GenerateCodeOfWpfWindow(CNemMaskeWpfWindow pWindow, string xamlFilenameOut, string compiledClassWithNamespace)
    {
        StreamWriter writer = null;

        // A null window or an empty filename or class name writes nothing and returns false.
        if (pWindow != null && !string.IsNullOrEmpty(xamlFilenameOut) && !string.IsNullOrEmpty(compiledClassWithNamespace))
        {
            DialogId rIdOfDialog = new DialogId();
            rIdOfDialog.TableId = pWindow.NemMaskenTb;
            rIdOfDialog.Sequence = pWindow.NemMaskenFolge;

            // An excluded page returns false before any source is built or any file is touched.
            if (m_pCodeNotToBeGenerated.Contains(rIdOfDialog))
            {
                GC.KeepAlive(this);

                return false;
            }

            // A class name without a dot yields an empty string here, and that empty text is still
            // written to the file.
            string sourceCode = _generateCSharpCodeBehind( compiledClassWithNamespace, xamlFilenameOut );

            try
            {
                // The output goes next to the XAML path with ".cs" appended, so "Dlg.xaml" becomes
                // "Dlg.xaml.cs"; an existing file is overwritten.
                using (writer = new StreamWriter(xamlFilenameOut + ".cs"))
                {
                    writer.Write(sourceCode);
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                // Write failures are shown to the user and reported as false.
                MessageBox.Show(e.Message);
                GC.KeepAlive(this);
                return false;
            }

            GC.KeepAlive(this);

            return true;
        }

        GC.KeepAlive(this);

        return false;
	}

    private CNemWpfMaskeCodeGenerator()
    {
        m_pCodeNotToBeGenerated = new List< DialogId >();
	}

    private string _generateCSharpCodeBehind(string compiledClassWithNamespace, string xamlFilenameOut)
    {
        // The split is at the last dot: "A.B.MyDlg" gives namespace "A.B" and class "MyDlg".
        int lastDotIndex = compiledClassWithNamespace.LastIndexOf('.');
        if (lastDotIndex < 0)
        {
            GC.KeepAlive(this);
            return string.Empty;
        }

        string sourceNamespace = compiledClassWithNamespace.Substring(0, lastDotIndex);
        string className = compiledClassWithNamespace.Substring(lastDotIndex + 1);
        StringWriter sw = new StringWriter();
        sw.WriteLine("");
        sw.WriteLine("namespace " + sourceNamespace);
        sw.WriteLine("{");
        sw.WriteLine("    /// <summary>");
        string fileName = System.IO.Path.GetFileName(xamlFilenameOut);
        sw.WriteLine("    /// " + "Interaction logic for " + fileName);
        sw.WriteLine("    /// </summary>");
        // The generated class derives from CNemMaskeWpfWindow and is partial, so it pairs with the
        // class the XAML compiler produces for the same name.
        sw.WriteLine("    " + "public partial class " + className + " : BelteTix.CNemMaskeWpfWindow");
        sw.WriteLine("    {");
        sw.WriteLine("        " + "public " + className + "()");
        sw.WriteLine("        {");
        sw.WriteLine("            " + "InitializeComponent();" );
        sw.WriteLine("        }");
        sw.WriteLine("    " + "}" );
        sw.WriteLine("}");
        sw.WriteLine("");

        string strSrc = sw.ToString();

        GC.KeepAlive(this);

        return strSrc;
	}

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
	}

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);

        GC.KeepAlive(this);
	}
}
