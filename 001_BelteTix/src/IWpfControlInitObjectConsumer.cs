/// <summary>
/// Contract for objects that receive both the previous and the new WpfControlInitObject when it
/// changes.
/// </summary>
public interface IWpfControlInitObjectConsumer
{
    void OnInitObjectChanged(BelteTix.WpfControlInitObject pOldValue,
                             BelteTix.WpfControlInitObject pNewValue);
}
