/*
 * Holds a module's name, version and release as plain strings.
 */
namespace C64 {
    public class ModulInfo {
        public string Name;
        public string Version;
        public string Release;
    }
}
