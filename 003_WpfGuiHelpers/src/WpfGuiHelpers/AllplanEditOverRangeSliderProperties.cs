/*
 * Extends the slider properties with a second, outer pair of bounds kept beside the base minimum
 * and maximum, each notifying under its own name when set.
 */
namespace WpfGuiHelpers {
  public class AllplanEditOverRangeSliderProperties<T> : AllplanEditSliderProperties<T> {

    private T _overMinimum;
    private T _overMaximum;
    

    public AllplanEditOverRangeSliderProperties(T value, T minimum, T maximum, T overMinimum, T overMaximum) 
      : base(value, minimum, maximum){
      _overMinimum = overMinimum;
      _overMaximum = overMaximum;
    }

    public T OverMinimum {
      get {
        return _overMinimum;
      }

      set {
        _overMinimum = value;
        NotifyPropertyChanged(OverMinimumPropertyName);
      }
    }
    public T OverMaximum {
      get {
        return _overMaximum;
      }

      set {
        _overMaximum = value;
        NotifyPropertyChanged(OverMaximumPropertyName);
      }
    }

    /// <summary>
    /// Copies the base fields first, then the outer bounds, all by direct field assignment, so this
    /// call raises no change notifications.
    /// </summary>
    public void Set(AllplanEditOverRangeSliderProperties<T> esp) {
      base.Set(esp);
      _overMinimum = esp._overMinimum;
      _overMaximum = esp._overMaximum;
    }

  }
}
