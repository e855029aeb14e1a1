/// <summary>
/// A controller whose Setup only runs the base Controller setup.
/// </summary>
public class EmptyController : Controller {
    public override void Setup() {
        base.Setup();
    }
}
