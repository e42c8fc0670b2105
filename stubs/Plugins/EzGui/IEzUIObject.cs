// Stands in for EZ GUI: the interfaces of a UI control and of one that takes keyboard focus.
public interface IEzUIObject
{
}

public interface IEzKeyFocusable
{
}
