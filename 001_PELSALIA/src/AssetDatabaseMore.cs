/*
 * Declares an empty public class that holds no fields, properties or methods.
 */
using ElroRia.Moonshots.Shared;

public class AssetDatabaseMore {
}
