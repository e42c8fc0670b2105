namespace NGameObject {
namespace NControl {
namespace NComebackUserRewardPopup {
    /// <summary>
    /// ReactSystem : 귀환 보상
    /// </summary>
    public interface IStrategy {
        /// <summary>
        /// Opens the returning-user reward popup for one table row.
        /// </summary>
        void Open(NBase.NObject.IHandler handler, uint tableIndex);
    }
}
}
}
