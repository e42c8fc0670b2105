/*
 * Button handler bound to one race flyweight. When released, it asks RaceSelect to switch to that
 * race's index. Create later reads that index to open character creation.
 */
namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NRaceSelect
                {
                    public class SelectRace : NBase.NObject.IHandler
                    {
                        /// <summary>
                        /// Set only by the constructor, so each race button stays tied to the
                        /// flyweight it was built with.
                        /// </summary>
                        private Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight = null;

                        public SelectRace( Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight )
                        {
                            this.flyweight = flyweight;
                        }

                        public void OnDown()
                        {
                        }

                        public void OnLongDown()
                        {
                        }

                        public void OnHover()
                        {
                        }

                        public void OnUp()
                        {
                            // Only the flyweight's index is passed, not the flyweight itself.
                            NLobby.NFunction.RaceSelect.ChangeRace( flyweight.Index.Value );
                        }
                    }
                }
            }
        }
    }
}
