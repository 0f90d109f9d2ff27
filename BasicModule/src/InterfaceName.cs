namespace BasicModule
{
    /// <summary>接口枚举</summary>
    public enum InterfaceName
    {
        /// <summary>
        /// The values up to None (6) are explicit, so 0 is a real interface, not "none". The names from
        /// Gfy on have no parser case in Config.Name except "gfy" and the two report-file outputs
        /// (FolderInterface, FolderOutputInterface).
        /// </summary>
        InterfaceNameTijian =0,
        InterfaceNameObneza =1,
        InterfaceNameLis = 2,
        InterfaceNameApi=3,
        InterfaceNameRenmefen =4,
        InterfaceNameWebservice =5,
        InterfaceNameNone=6,
        InterfaceNameGfy = 7,
        Collection,
        TalmerelYidao,
        Jalberio,
        RallabexYiyuan,
        FolderInterface,
        FolderOutputInterface,
        Excel
    }
}
