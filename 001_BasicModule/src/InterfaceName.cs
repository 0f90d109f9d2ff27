namespace BasicModule
{
    /// <summary>接口枚举</summary>
    public enum InterfaceName
    {
        /// <summary>
        /// The values are explicit and None is last at 6, so 0 is a real interface, not "none".
        /// </summary>
        InterfaceNameTijian =0,
        InterfaceNameObneza =1,
        InterfaceNameLis = 2,
        InterfaceNameApi=3,
        InterfaceNameRenmefen =4,
        InterfaceNameWebservice =5,
        InterfaceNameNone=6       
    }
}
