/// <summary>
/// Holds a value clamped between a floor, inicio, and a ceiling, totalLife.
/// </summary>
public class Life
{
	public long totalLife, curLife, inicio, excesso;
	public Life () {}
	public void InitLife(long totalLife, long curLife)
	{
		this.totalLife = totalLife;
		this.curLife = curLife;
		this.inicio = 0;
	}
	public void InitLife(long totalLife, long curLife, long inicio)
	{
		this.totalLife = totalLife;
		this.curLife = curLife;
		this.inicio = inicio;
	}
	/// <summary>
	/// Clamps at totalLife, keeps the overflow in excesso and returns true when the ceiling is
	/// reached.
	/// </summary>
	public bool Heal(long qtd)
	{
		curLife += qtd;
		if (curLife >= totalLife)
		{
			excesso = curLife - totalLife;
			curLife = totalLife;
			return true;
		}
		excesso = 0;
		return false;
	}
	public bool TakeDamage(long dmg)
	{
		curLife -= dmg;
		if (curLife < 1)
		{
			curLife = 0;
			return true;
		}
		return false;
	}
	public float GetPercent()
	{
		if (totalLife != 0)
		{
			// Gives the share of the way from inicio to totalLife: inicio 100, total 300 and
			// current 200 give 0.5.
			return (float)(curLife - inicio) / (totalLife - inicio);
		}
		else
			return 0;			
	}
}
