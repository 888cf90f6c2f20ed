using Assets.game.model.shared.award;

namespace Assets.game.model.shared.store
{
}
