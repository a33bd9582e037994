/*
 * Contract for an owner of a TilesSpawner and a TilesMotor that also creates tile modules.
 */
using Assets.Source.TileControl.System;

namespace Assets.Source.TileControl.Components
{
  public interface ITilesMaster
  {
    TilesSpawner tilesSpawner { get; set; }
    TilesMotor tilesMotor { get; set; }

    void createTileModules();
  }
}
