using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace NorvoTra
{
  /// <summary>
  /// The default, and most common kind.
  /// The loader reads a WPF resource xaml from a loose-file.
  /// </summary>
  public sealed class CLooseFileLoader : IWpfResourceLoader
  {  
    protected string m_LooseXamlPath;

    public CLooseFileLoader(string looseXamlPath)
    {      
      this.m_LooseXamlPath = looseXamlPath;
    }

    /// <summary>
    /// Expects a null-terminated UTF-16 string from native callers.
    /// </summary>
    public unsafe CLooseFileLoader(char* looseXamlPath)
    {
      this.m_LooseXamlPath = new string(looseXamlPath);
    }

    //////Load in the root node in the XAML file, i.e. probably a window and return it.
    public Window Load()
    {
      // Returns null on any failure. A root element that is not a Window also ends up as null,
      // because the invalid cast is caught.
      Window t_Window = null;     
      System.IO.Stream t_Stream = null;

      try
      {
        t_Stream = System.IO.File.OpenRead(this.m_LooseXamlPath);

        t_Window = (Window)System.Windows.Markup.XamlReader.Load(t_Stream);
      }
      catch (Exception t_Exception)
      {
        System.Diagnostics.Debug.WriteLine(t_Exception.Message);
      }
      finally
      {
        // Closes the stream in every case, including when parsing throws.
        if (null != t_Stream)
          t_Stream.Close();
      }

      return t_Window;
    }
  }
}

namespace NorvoTra
{
  /// <summary>
  /// The loader reads a WPF resource xaml from a compiled in WPF resource, within a supposedly
  /// WPF Resource .dll.
  /// </summary>
  public sealed class CDllWpfResourceLoader : IWpfResourceLoader
  {    
    protected string m_ResourceDllName;
    protected string m_CompiledXamlPath;      

    /// <summary>
    /// NOTE: Pass just a Path like "Views/ElsatraMaskeWpfResource/LineTypeDialog.xaml" if the requested
    /// data is in the same .dll as the executing code! 
    /// Otherwise give a path like "/ElsatraDormerioWpfResourceExampleCS;Component/Views/ElsatraMaskeWpfResource/LineTypeDialog.xaml".
    /// </summary>
    /// <param name="resourceDllName"></param>
    /// <param name="xamlFileName"></param>
    public CDllWpfResourceLoader(string resourceDllName, string xamlFileName )
    {      
      this.m_ResourceDllName = resourceDllName;
      this.m_CompiledXamlPath = xamlFileName;
    }

    public unsafe CDllWpfResourceLoader(char* resourceDllName, char* xamlFileName)
    {      
      this.m_ResourceDllName = new string(resourceDllName);
      this.m_CompiledXamlPath = new string(xamlFileName);
    }

    public Window Load()
    {
      Window returnValue = null;
            
      string t_FormattedResourcePath;
      // An empty DLL name means the path is used as given and resolves against the calling
      // assembly. Otherwise the path is formatted as a pack-style "/Dll;component/path" relative
      // URI.
      if (string.IsNullOrEmpty(m_ResourceDllName))            
        t_FormattedResourcePath = m_CompiledXamlPath;                
      else        
        t_FormattedResourcePath = string.Format("/{0};component/{1}", m_ResourceDllName, m_CompiledXamlPath);
      
      // Relative is required; Application.LoadComponent rejects absolute URIs.
      Uri t_ResourceLocater = new Uri(t_FormattedResourcePath, UriKind.Relative);
      
      try
      {          
        // Returns null on failure; the error is only written to debug output.
        returnValue = (Window)Application.LoadComponent(t_ResourceLocater);
      }
      catch (Exception t_Exception)
      {
        System.Diagnostics.Debug.WriteLine(t_Exception.Message);
        System.Diagnostics.Debug.WriteLine(string.Format("Reading XAML file {0} from Resource {1}", m_CompiledXamlPath, m_ResourceDllName));
      }      

      return returnValue;
    }
  }
}

namespace NorvoTra
{
  /// <summary>
  /// The loader reads a WPF resource xaml from an embedded Resource file, within a supposedly
  /// WPF Resource .dll.
  /// </summary>
  public sealed class CDllEmbeddedResourceLoader : IWpfResourceLoader
  {    
    protected Assembly m_ResourceAssemblyToLoadFrom;          
    protected string m_XamlFileName;    

    /// <summary>
    /// A missing file leaves the assembly null and returns before EnsureResourceAssembly runs, so
    /// Load then returns null. Other load exceptions are not caught here.
    /// </summary>
    public unsafe CDllEmbeddedResourceLoader(char* resourceAssemblyToLoadFrom, char* xamlFileName)      
    {           
      this.m_XamlFileName = new string(xamlFileName);    
        
      string LibraryToLoad = LooselyCoupledCaller.FindAssemblyFullPathFromBaseName(new string(resourceAssemblyToLoadFrom));
      
      try
      {
        AssemblyName t_FullName = AssemblyName.GetAssemblyName(LibraryToLoad);
        this.m_ResourceAssemblyToLoadFrom = Assembly.Load(t_FullName);
      }
      catch (System.IO.FileNotFoundException t_exception)
      {
        System.Diagnostics.Debug.WriteLine(t_exception.Message);        
        return;
      }      

      // Falls back to the assembly containing this code when none was resolved.
      this.EnsureResourceAssembly();
    }

    public CDllEmbeddedResourceLoader(Assembly resourceAssemblyToLoadFrom, string xamlFileName)
    { 
      this.m_ResourceAssemblyToLoadFrom = resourceAssemblyToLoadFrom;
      this.m_XamlFileName = xamlFileName;            

      this.EnsureResourceAssembly();
    }

    public unsafe CDllEmbeddedResourceLoader(System.Reflection.Assembly resourceAssemblyToLoadFrom, char* xamlFileName)
    {
      this.m_ResourceAssemblyToLoadFrom = resourceAssemblyToLoadFrom;
      this.m_XamlFileName = new string(xamlFileName);            

      this.EnsureResourceAssembly();
    }

    /// Loads the window from the embedded XAML resource of the resource assembly.
    /// On the other hand, it allows us to load a resource from a PART-tool/resource dll.
    public Window Load()
    {
      Window t_Window = null;

      // An empty name or no assembly skips loading and returns null.
      if (!String.IsNullOrEmpty(this.m_XamlFileName) && (null != this.m_ResourceAssemblyToLoadFrom))
      {                    
        System.IO.Stream t_Stream = null;        

        try
        {          
          // The name must be the full manifest resource name. An unknown name yields a null
          // stream, which XamlReader rejects, and that exception is caught.
          t_Stream = this.m_ResourceAssemblyToLoadFrom.GetManifestResourceStream(this.m_XamlFileName);
          t_Window = (Window)System.Windows.Markup.XamlReader.Load(t_Stream);
        }
        catch (Exception t_Exception)
        {
          t_Window = null;
          System.Diagnostics.Debug.WriteLine(t_Exception.Message);
          System.Diagnostics.Debug.WriteLine(string.Format("Reading XAML file embedded resource: {0}", this.m_XamlFileName));
        }
        finally
        {
          if (null != t_Stream)
            t_Stream.Close();
        }
      }

      return t_Window;
    }

    protected void EnsureResourceAssembly()
    {
      // The executing assembly is the one holding this loader, not the caller's.
      if (null == this.m_ResourceAssemblyToLoadFrom)      
        this.m_ResourceAssemblyToLoadFrom = System.Reflection.Assembly.GetExecutingAssembly();
    }
  }
}
