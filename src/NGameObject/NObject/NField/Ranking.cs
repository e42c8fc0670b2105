/*
 * Ranking holds no state, and its constructor does nothing.
 */
namespace NGameObject.NObject.NField {
	public class Ranking {


		public Ranking() {
			
		}
	


	}
}
