/// <summary>
/// Lists seven actions: four directions, two rotations and a rotation reset.
/// </summary>
public enum KeyBindingActions
{
    Up, 
    Down, 
    Left, 
    Right,
    RotateLeft, 
    RotateRight, 
    ResetRotation
}
