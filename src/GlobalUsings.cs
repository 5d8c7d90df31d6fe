global using Constante = NPSolucoes.Constante;
