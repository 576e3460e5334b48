// Stands in for Energy Bar Toolkit, the progress-bar plug-in: a bar keeps its value and burn effect settings; nothing is
// drawn. The bar is its own renderer here, so GetComponent<EnergyBarBase>() on a bar finds the bar.
using UnityEngine;

public class EnergyBarBase : MonoBehaviour
{
	public bool effectBurn;
	public Color effectBurnTextureBarColor = Color.white;
}

public class EnergyBar : EnergyBarBase
{
	public float ValueF;
}
