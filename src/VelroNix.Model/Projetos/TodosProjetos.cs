/*
 * Keeps all projects as one JSON array in Projetos.json and tracks a current project in memory.
 * Every save or delete reads the whole file, filters by Id and rewrites it, so ProjetoAtual only
 * mirrors the last loaded or saved entry. Saving and deleting the current project act on whatever
 * ProjetoAtualId holds, which CarregaProjetoAtual sets.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace VelroNix.Model.Projetos;

public class TodosProjetos
{
    #region Construcao

    private readonly string _path;
    
    public TodosProjetos(string path)
    {
        _path = path;
        // The directory and an empty file are created up front so later reads never meet a missing
        // file; the stream from File.Create is closed at once to release its handle.
        GaranteQueExisteOArquivo();
    }

    private void GaranteQueExisteOArquivo()
    {
        if (!Directory.Exists(_path)) Directory.CreateDirectory(_path);
        if(!File.Exists(ProjetosJsonPath)) File.Create(ProjetosJsonPath).Close();
    }

    #endregion

    public string ProjetosJsonPath => Path.Combine(_path, "Projetos.json");

    public string ProjetoAtualId { get; set; }
    public Projeto ProjetoAtual { get; private set; }
    
    public bool HasProjetoAtual => ProjetoAtual != null;

    public async Task SalvaProjetoAtual(Projeto projeto)
    {
        projeto.Id = ProjetoAtualId;
        ProjetoAtual = projeto;
        await Salva(projeto);
    }

    public async Task Salva(Projeto projeto)
    {
        // Drops any entry with the same Id and appends the new one, so a re-saved project moves to
        // the end of the list.
        var projetosAtualizados = 
            (await Existentes())
            .Where(p => !p.Id.Equals(projeto.Id))
            .Append(projeto)
            .ToList();
        
        await SalvaTodosProjetos(projetosAtualizados);

        ProjetoAtual = projeto;
    }

    private async Task SalvaTodosProjetos(IReadOnlyCollection<Projeto> projetos)
    {
        using StreamWriter sw = new StreamWriter(ProjetosJsonPath);
        await sw.WriteAsync(JsonConvert.SerializeObject(projetos));
    }

    public async Task<List<Projeto>> Existentes()
    {
        using StreamReader sr = new StreamReader(ProjetosJsonPath);
        // An empty file deserializes to null, so an empty list is returned instead.
        return JsonConvert.DeserializeObject<List<Projeto>>(await sr.ReadToEndAsync()) ?? new List<Projeto>();
    }

    public async Task DeletaProjetoAtual()
    {
        var projetosAtualizados = 
            (await Existentes())
            .Where(p => !p.Id.Equals(ProjetoAtualId))
            .ToList();
        
        await SalvaTodosProjetos(projetosAtualizados);

        ProjetoAtual = null;
    }

    public async Task<Projeto> ComProjetoAtualId()
    {
        var projetos = await Existentes();
        var projetoAtual = projetos.FirstOrDefault(p => p.Id.Equals(ProjetoAtualId));
        return projetoAtual;
    }

    public async Task CarregaProjetoAtual(string projetoId)
    {
        ProjetoAtualId = projetoId;
        ProjetoAtual = await ComProjetoAtualId();
    }
}
