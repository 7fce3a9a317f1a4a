namespace Emu64_Net {
    public class ModulInfo {
        public string Name;
        public string Version;
        public string Release;
    }
}
