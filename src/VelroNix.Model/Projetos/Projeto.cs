/*
 * Project record stored in Projetos.json, pairing a title and Id with a chosen Obra and
 * UnidadeConstrutiva.
 */
using VelroNix.Model.Obras;
using VelroNix.Model.UnidadeConstrutivas;

namespace VelroNix.Model.Projetos;

public class Projeto
{
    public string Titulo { get; set; }
    public string Id { get; set; }

    public Obra Obra { get; set; }

    public UnidadeConstrutiva UnidadeConstrutiva { get; set; }
}
