/// <summary>
/// Kinds of damage popup. DamageEffect indexes its sprites by this order.
/// </summary>
public enum EffectType {
	WEAK,
	STRONG,
	ENERGY
}
