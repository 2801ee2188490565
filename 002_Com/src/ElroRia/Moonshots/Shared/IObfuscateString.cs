namespace ElroRia.Moonshots.Shared
{
    public interface IObfuscateString
    {
        string Obfuscate(string toObfuscate);

        string Deobfuscate(string toDeobfuscate);
    }
}
