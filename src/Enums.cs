/// <summary>
/// Value names double as resource paths for site prefabs, menu prefabs and sounds.
/// </summary>
public enum EMonument { Parthenon, Ronchamp }
public enum MenuPrefab { LoadingPB, Title, BtnAnimated }
public enum SfxMenus { Appear, Button1 }
public enum LevelMenuPrefab { }
