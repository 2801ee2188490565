/*
 * Alliance march entry that hides the capacity progress bar before base initialization.
 */
namespace PELSALIA.Millennium
{
  public class AllianceMarchEntry : MarchEntryBase
  {
    public override void OnInitialized()
    {
      CapacityProgressBar.As<MultiTextProgressBar>().Visible = false;

      base.OnInitialized();
    }
  }
}
