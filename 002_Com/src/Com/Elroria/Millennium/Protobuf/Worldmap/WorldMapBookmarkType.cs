namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  /// <summary>
  /// Kind of bookmark.
  /// </summary>
  public enum WorldMapBookmarkType {
    BookmarkFavorite = 0,
    BookmarkFriend = 1,
    BookmarkEnemy = 2,
    Favorite = 3,
    Friend = 4,
    Enemy = 5,
    Favorites = 6,
    Friends = 7,
    Enemies = 8,
    FriendOrAlly = 9
  }
}
