namespace QuaroRio.Application.Screens
{
    /// <summary>
    /// Opens on the tab the menu saved and marks the store update as seen.
    /// </summary>
    public class Store : Screen
    {
        public int tab;

        public override void OnShow()
        {
            base.OnShow();
            tab = Storage.GetInt("tab.index");
            Storage.SetBool("update.store.1.1", true);
        }

        public virtual void OnClose()
        {
            Hide(() =>
            {
                controller.ChangeState(Controller.State.NONE);
            });
        }
    }
}
