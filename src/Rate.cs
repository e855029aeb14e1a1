/// <summary>
/// Opens the rate dialog by force-showing the RateBox singleton; Setup does nothing.
/// </summary>
public class Rate {
	public Rate () {}

	public static void Setup() {
	}

	public static void Show() {
		PaperPlaneTools.RateBox.Instance.ForceShow ();
	}
}
