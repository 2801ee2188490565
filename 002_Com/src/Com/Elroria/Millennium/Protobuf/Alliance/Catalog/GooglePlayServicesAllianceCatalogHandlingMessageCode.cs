namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
    /// <summary>
    /// Message ids of the alliance catalog and store commands.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public enum GooglePlayServicesAllianceCatalogHandlingMessageCode
    {
        ALLIANCECATALOG_MSGID_ADD_ITEM_TO_ALLIANCE_WISHLIST_REQ = 626,
        ALLIANCECATALOG_MSGID_GET_ALLIANCE_CATALOG_WISHED_ITEMS_REQ = 627,
        ALLIANCECATALOG_MSGID_GET_ALLIANCE_STORE_ITEMS_REQ = 628,
        ALLIANCECATALOG_MSGID_PURCHASE_ITEM_FROM_ALLIANCE_CATALOG_REQ = 629,
        ALLIANCECATALOG_MSGID_PURCHASE_ITEM_FROM_ALLIANCE_STORE_REQ = 630,
        ALLIANCECATALOG_MSGID_REMOVE_ITEM_FROM_ALLIANCE_WISHLIST_REQ = 631,
    }
}
