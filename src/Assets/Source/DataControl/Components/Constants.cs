/*
 * Holds shared compile-time values: physics layer numbers and their bit masks, tag strings that
 * must match tags defined in the Unity project, default color components, data file names and
 * overlap radii. Each LAYER_*_MASK is 1 shifted left by a layer number; for example, 1024 is 1 <<
 * 10, matching LAYER_PLAYER_NUM.
 */
namespace Assets.Source.DataControl.Components
{
  public static class Constants
  {
    //------------------------------Layer Masks--------------------------//
    public const int LAYER_PLAYER_MASK = 1024;
    public const int LAYER_PLAYER_NUM = 10;
    public const int LAYER_WALL_MASK = 512;
    public const int LAYER_ROAD_MASK = 256;
    public const int LAYER_TRAFFIC_MASK = 8192;
    public const int LAYER_TRAFFIC_NUM = 13;
    public const int LAYER_SPAWN_ZONE_NUM = 15;
    public const int LAYER_OPP_DIR_MASK = 65536;
    public const int LAYER_OPP_DIR_NUM = 16;
    public const int LAYER_CHANGE_LANE_NUM = 17;
    public const int LAYER_TILE_TRIGGER_NUM = 11;
    public const int LAYER_COINS_NUM = 19;

    //-----------------------------Tags---------------------//
    public  const string TAG_PLAYER = "PlayerVehicleTag";
    public const string TAG_WALL = "WallTag";
    public const string TAG_TRAFFIC_CAR = "TrafficCarTag";
    public const string TAG_TRAFFIC_OBSTACLE = "TrafficObstacleTag";
    public const string TAG_COIN = "CoinTag";

    //----------------------Default Values---------------//
    public const float DEFAULT_COLOR_RED_VAL = 1f;
    public const float DEFAULT_COLOR_GREEN_VAL= 0.3f;
    public const float DEFAULT_COLOR_BLUE_VAL = 0;
    public const float DEFAULT_COLOR_ALPHA_VAL = 1;
    
    //------------------------------Names and file formats---------------//
    public const string PPATH_CARS_DATA = "CarsData.dat";
    public const string PPATH_GAME_DATA = "GameData.dat";
    public const string PPATH_PROFILE_DATA = "ProfileData.dat";

    /// <summary>
    /// TrafficCar.isSurroundingClearCheck uses the 15 unit radius.
    /// </summary>
    public const float OVERLAP_SPHERE_RADIUS_10 = 10f;
    public const float OVERLAP_SPHERE_RADIUS_15 = 15f;
    /// <summary>
    /// 9216 is LAYER_TRAFFIC_MASK 8192 plus LAYER_PLAYER_MASK 1024, so raycasts and overlaps in
    /// TrafficCar and WeaponMaster see only layers 13 and 10.
    /// </summary>
    public const int COLLISION_LAYER_MASK = 9216;
  }
}
