using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;

namespace BelteTix
{
  /// <summary>
  /// DialogRuntimeSettings
  /// </summary>
  public class DialogRuntimeSettings : DependencyObject, IDisposable
  {    
    #region Properties
    // Using a DependencyProperty as the backing store for LeavingFlag.  This enables animation, styling, binding, etc...    
    public static DependencyProperty LeavingFlagProperty =
       DependencyProperty.Register("LeavingFlag", typeof(bool), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for ExitFlag.  This enables animation, styling, binding, etc...    
    public static DependencyProperty ExitFlagProperty =
       DependencyProperty.Register("ExitFlag", typeof(bool), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for EvaluateFlag.  This enables animation, styling, binding, etc...    
    public static DependencyProperty EvaluateFlagProperty =
       DependencyProperty.Register("EvaluateFlag", typeof(bool), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for EventOrderFlag.  This enables animation, styling, binding, etc...    
    public static DependencyProperty EventOrderFlagProperty =
       DependencyProperty.Register("EventOrderFlag", typeof(bool), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for NextActionButtonID.  This enables animation, styling, binding, etc...    
    public static DependencyProperty NextActionButtonIDProperty =
       DependencyProperty.Register("NextActionButtonID", typeof(int), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for InitialFocusButtonID.  This enables animation, styling, binding, etc...    
    public static DependencyProperty InitialFocusButtonIDProperty =
       DependencyProperty.Register("InitialFocusButtonID", typeof(int), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for MaxButtonID.  This enables animation, styling, binding, etc...    
    public static DependencyProperty MaxButtonIDProperty =
       DependencyProperty.Register("MaxButtonID", typeof(int), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for GroupID.  This enables animation, styling, binding, etc...    
    public static DependencyProperty GroupIDProperty =
       DependencyProperty.Register("GroupID", typeof(int), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for EnabledButtonID.  This enables animation, styling, binding, etc...    
    public static DependencyProperty EnabledButtonIDProperty =
       DependencyProperty.Register("EnabledButtonID", typeof(int), typeof(DialogRuntimeSettings));

    // Using a DependencyProperty as the backing store for LeavingFlag.  This enables animation, styling, binding, etc...    
    public bool LeavingFlag
    {
      get { return (bool)this.GetValue(LeavingFlagProperty); }
      set { this.SetValue(LeavingFlagProperty, value); }
    }

    // Using a DependencyProperty as the backing store for ExitFlag.  This enables animation, styling, binding, etc...    
    public bool ExitFlag
    {
      get { return (bool)this.GetValue(ExitFlagProperty); }
      set { this.SetValue(ExitFlagProperty, value); }
    }

    // Using a DependencyProperty as the backing store for EvaluateFlag.  This enables animation, styling, binding, etc...    
    public bool EvaluateFlag
    {
      get { return (bool)this.GetValue(EvaluateFlagProperty); }
      set { this.SetValue(EvaluateFlagProperty, value); }
    }

    // Using a DependencyProperty as the backing store for EventOrderFlag.  This enables animation, styling, binding, etc...    
    public bool EventOrderFlag
    {
      get { return (bool)this.GetValue(EventOrderFlagProperty); }
      set { this.SetValue(EventOrderFlagProperty, value); }
    }

    // Using a DependencyProperty as the backing store for NextActionButtonID.  This enables animation, styling, binding, etc...    
    public int NextActionButtonID
    {
      get { return (int)this.GetValue(NextActionButtonIDProperty); }
      set { this.SetValue(NextActionButtonIDProperty, value); }
    }

    // Using a DependencyProperty as the backing store for InitialFocusButtonID.  This enables animation, styling, binding, etc...    
    public int InitialFocusButtonID
    {
      get { return (int)this.GetValue(InitialFocusButtonIDProperty); }
      set { this.SetValue(InitialFocusButtonIDProperty, value); }
    }

    // Using a DependencyProperty as the backing store for MaxButtonID.  This enables animation, styling, binding, etc...    
    public int MaxButtonID
    {
      get { return (int)this.GetValue(MaxButtonIDProperty); }
      set { this.SetValue(MaxButtonIDProperty, value); }
    }

    // Using a DependencyProperty as the backing store for GroupID.  This enables animation, styling, binding, etc...    
    public int GroupID
    {
      get { return (int)this.GetValue(GroupIDProperty); }
      set { this.SetValue(GroupIDProperty, value); }
    }

    // Using a DependencyProperty as the backing store for EnabledButtonID.  This enables animation, styling, binding, etc...    
    public int EnabledButtonID
    {
      get { return (int)this.GetValue(EnabledButtonIDProperty); }
      set { this.SetValue(EnabledButtonIDProperty, value); }
    }
    #endregion

    /// <summary>
    /// C'tor DialogRuntimeSettings
    /// </summary>
    /// <param name="A">DialogRuntimeSettings</param>
    public DialogRuntimeSettings(DialogRuntimeSettings A)
    {
      this.LeavingFlag = A.LeavingFlag;
      this.ExitFlag = A.ExitFlag;
      this.EvaluateFlag = A.EvaluateFlag;
      this.EventOrderFlag = A.EventOrderFlag;
      this.NextActionButtonID = A.NextActionButtonID;
      this.InitialFocusButtonID = A.InitialFocusButtonID;
      this.MaxButtonID = A.MaxButtonID;
      this.GroupID = A.GroupID;
      this.EnabledButtonID = A.EnabledButtonID;
    }

    /// <summary>
    /// C'tor DialogRuntimeSettings
    /// </summary>
    public DialogRuntimeSettings()
    {
      this.InitByDefault();
    }

    /// <summary>
    /// Holds no resources; Dispose has nothing to release.
    /// </summary>
    private void ReleaseManagedResources()
    {

    }

    #region Operator
    /// <summary>
    /// Operator Assign.
    /// Assign A to this.
    /// </summary>
    /// <param name="A">DialogRuntimeSettings.</param>    
    public DialogRuntimeSettings op_Assign(DialogRuntimeSettings A)
    {
      this.LeavingFlag = A.LeavingFlag;
      this.ExitFlag = A.ExitFlag;
      this.EvaluateFlag = A.EvaluateFlag;
      this.EventOrderFlag = A.EventOrderFlag;
      this.NextActionButtonID = A.NextActionButtonID;
      this.InitialFocusButtonID = A.InitialFocusButtonID;
      this.MaxButtonID = A.MaxButtonID;
      this.GroupID = A.GroupID;
      this.EnabledButtonID = A.EnabledButtonID;

      return this;
    }
    #endregion

    /// <summary>
    /// Init this member to default values
    /// </summary>
    public void InitByDefault()
    {
      this.LeavingFlag = false;
      this.ExitFlag = false;
      this.EvaluateFlag = false;
      this.EventOrderFlag = false;
      this.NextActionButtonID = 0;
      this.InitialFocusButtonID = 0;
      this.MaxButtonID = 0;
      this.GroupID = 0;
      this.EnabledButtonID = 0;
    }

    /// <summary>
    /// Determines if this property should be serialized.
    /// Only properties with value differences from the default value should be serialized.
    /// </summary>
    /// <param name="dp">Property</param>
    /// <returns>true if property is to be serialized</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    protected override bool ShouldSerializeProperty(DependencyProperty dp)
    {
      // Builds a fresh default instance on every call. Its constructor already runs InitByDefault,
      // so the call below repeats it.
      using (var defaultRuntimeSettingValues = new DialogRuntimeSettings())
      {
        var defRuntimeSettings = defaultRuntimeSettingValues;

        defRuntimeSettings.InitByDefault();

        // Properties are matched by registered name, so renaming a registration needs the matching
        // string updated here.
        if (dp.Name == "LeavingFlag")
        {
          if (this.LeavingFlag == defRuntimeSettings.LeavingFlag)
          {
            return false;
          }
          else
          {
            return true;
          }
        }

        if (dp.Name == "ExitFlag")
        {
          if (this.ExitFlag == defRuntimeSettings.ExitFlag)
          {
            return false;
          }
          else
          {
            return true;
          }
        }

        if (dp.Name == "EvaluateFlag")
        {
          if (this.EvaluateFlag == defRuntimeSettings.EvaluateFlag)
          {
            return false;
          }
          else
          {
            return true;
          }
        }

        if (dp.Name == "EventOrderFlag")
        {
          if (this.EventOrderFlag == defRuntimeSettings.EventOrderFlag)
          {
            return false;
          }
          else
          {
            return true;
          }
        }

        if (dp.Name == "NextActionButtonID")
        {
          if (this.NextActionButtonID == defRuntimeSettings.NextActionButtonID)
          {
            return false;
          }
          else
          {
            return true;
          }
        }

        if (dp.Name == "InitialFocusButtonID")
        {
          if (this.InitialFocusButtonID == defRuntimeSettings.InitialFocusButtonID)
          {
            return false;
          }
          else
          {
            return true;
          }
        }

        if (dp.Name == "MaxButtonID")
        {
          if (this.MaxButtonID == defRuntimeSettings.MaxButtonID)
          {
            return false;
          }
          else
          {
            return true;
          }
        }

        if (dp.Name == "GroupID")
        {
          if (this.GroupID == defRuntimeSettings.GroupID)
          {
            return false;
          }
          else
          {
            return true;
          }
        }

        if (dp.Name == "EnabledButtonID")
        {
          if (this.EnabledButtonID == defRuntimeSettings.EnabledButtonID)
          {
            return false;
          }
          else
          {
            return true;
          }
        }
      }
      // Any other property, including inherited ones, is never serialized.
      return false;
    }

    /// <summary>
    /// The parameter is marshalled as a one-byte bool for native callers.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
        ReleaseManagedResources();
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
