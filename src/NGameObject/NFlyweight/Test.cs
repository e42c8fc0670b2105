/*
 * Declares a single empty class with no members.
 */
namespace NGameObject.NFlyweight {
    class Test {
    }
}
