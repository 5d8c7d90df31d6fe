/*
 * Date range, as start and end strings, for a document listing query.
 */
namespace AGT.Interfaces.ListarDocumento
{

	public class ListarDocumento
	{
		public string dataInicio { get; set; }
		public string dataFim { get; set; }



	}

}
