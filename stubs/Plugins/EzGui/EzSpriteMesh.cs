// Stands in for EZ GUI: the mesh a sprite is drawn with; it only holds whether it is shown.
public class EzSpriteMesh
{
    public bool Enable { get; set; } = true;
}
