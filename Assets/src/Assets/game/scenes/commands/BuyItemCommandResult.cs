/*
 * Four possible outcomes of a buy-item command, from Success to Cancelled.
 */
using Assets.game.logic.account;
using Assets.game.model.shared.award;
using Assets.game.model.shared.store;
using DraneTro.Async;

namespace Assets.game.scenes.commands
{
    public enum BuyItemCommandResult { Success, Processed, Failure, Cancelled }
}
