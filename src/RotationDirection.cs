/// <summary>
/// The way all_GameObjectUtils spins an object.
/// </summary>
public enum RotationDirection
{
    Backward,
    Forward,
    Right,
    Left
}
