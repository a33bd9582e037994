/*
 * Contract for a tile module: it holds its TilesMaster, receives it at initialization, and exposes
 * an update step.
 */
using Assets.Source.TileControl.Master;

namespace Assets.Source.TileControl.Components
{
  public interface ITilesModule 
  {
    TilesMaster tilesMaster { get; set; }
    void initializeTilesModule(TilesMaster master);
    void updateTilesModule();
  }
}
