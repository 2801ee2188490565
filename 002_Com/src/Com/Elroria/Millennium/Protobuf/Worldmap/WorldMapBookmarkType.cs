namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  /// <summary>
  /// Kind of bookmark: favorite, friend or enemy, each named as the code beside it names it
  /// (the dialog's toggles, the list's filters, the friend-or-ally sample).
  /// </summary>
  public enum WorldMapBookmarkType {
    BookmarkFavorite = 0,
    BookmarkFriend = 1,
    BookmarkEnemy = 2,
    Favorite = 0,
    Friend = 1,
    Enemy = 2,
    Favorites = 0,
    Friends = 1,
    Enemies = 2,
    FriendOrAlly = 1
  }
}
