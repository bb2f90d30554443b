namespace ElleLia.VF.Movement.Data
{
    /// <summary>
    /// Movement speeds of a character.
    /// </summary>
    public enum MoveSpeed
    {
        Walk,
        Run,
        Sprint
    }
}
