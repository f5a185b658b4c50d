/// <summary>
/// Lets any implementing object receive damage through one parameterless call.
/// </summary>
public interface IDamageable {
    void Damage();
}
