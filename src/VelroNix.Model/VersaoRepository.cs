/*
 * Reads the whole text of versao.txt in the given directory into VersaoAtual, which stays null
 * until CarregaVersaoAtual runs.
 */
using System.IO;
using System.Threading.Tasks;

namespace VelroNix.Model;

public class VersaoRepository
{
    private readonly string _directoyPath;

    public VersaoRepository(string directoyPath)
    {
        _directoyPath = directoyPath;
    }

    private string VersaoPath => Path.Combine(_directoyPath, "versao.txt");

    public string VersaoAtual { get; private set; }

    public async Task CarregaVersaoAtual()
    {
        using StreamReader sr = new StreamReader(VersaoPath);
        // The content is kept as read, including any trailing newline.
        VersaoAtual = await sr.ReadToEndAsync();
    }
}
