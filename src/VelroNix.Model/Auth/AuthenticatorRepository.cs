/*
 * Turns the HTTP status of a one-item probe request on the enterprises endpoint into either a
 * normal return or a specific exception, so callers learn whether tenant, credentials and
 * permission are valid by whether the call throws.
 */
using System.Net;
using System.Threading.Tasks;
using VelroNix.Model.Obras;

namespace VelroNix.Model.Auth;

public class AuthenticatorRepository
{
    private readonly TodasObras _todasObras;

    public AuthenticatorRepository(TodasObras todasObras)
    {
        _todasObras = todasObras;
    }

    public async Task ValidateCredentrials()
    {
        var code = await _todasObras.PodeConnectar();
        
        switch (code)
        {
            // RestSharp reports status 0 when no response came back, so this becomes a connection
            // failure rather than a credential error.
            case 0:
                throw new WebException("", WebExceptionStatus.ConnectFailure);
            case HttpStatusCode.NotFound:
                throw new TenantInvalidoException();
            case HttpStatusCode.Unauthorized:
                throw new CredenciaisInvalidasException();
            case HttpStatusCode.Forbidden:
                throw new NaoAutorizadoException("Empreendimentos");
            case HttpStatusCode.OK:
                return;
            default:
                throw new CredenciaisInvalidasException();
        }
    }
}
