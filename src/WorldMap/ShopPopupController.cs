namespace WorldMap
{
    public class ShopPopupController : NGUIPopupController
    {
        /// <summary>
        /// The world map's shop, created when first read, so a purchase can always refresh it.
        /// </summary>
        public static ShopPopupController Current
        {
            get
            {
                return SingletonMonoBehaviour<UIRootController>.Instance.shopPopupController;
            }
        }

        public override void Open()
        {
            base.Open();
            BasicOpen();
        }

        /// <summary>
        /// Opens over the level popup, which stays open and is refreshed by Reload.
        /// </summary>
        public void OpenFromMaplevelPopup()
        {
            Open();
        }

        public override void Close()
        {
            base.Close();
            UISoundManager.Instance.PlayClose();
            BasicClose();
        }

        public override void OnClick()
        {
            base.OnClick();
            Close();
        }

        /// <summary>
        /// After a purchase: the items show what is owned now, and a tower or weapon bought from
        /// the level popup unlocks there at once.
        /// </summary>
        public void Reload()
        {
            if (isOpen)
            {
                SingletonMonoBehaviour<GridShopItemController>.Instance.Reload();
                if (SingletonMonoBehaviour<UIRootController>.Instance.isMapLevelExist)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.Reload();
                }
            }
        }
    }
}
