/*
 * Authentication failures raised by the login check; each subclass fixes its own Portuguese
 * message, and the protected base constructor means only these subclasses can be created.
 */
namespace VelroNix.Model.Auth;

public class AuthException : DomainException
{
    protected AuthException(string message) : base(message)
    {
    }
}

public class CredenciaisInvalidasException : AuthException
{
    public CredenciaisInvalidasException() : base("Crendeciais inválidas")
    {
    }
}

public class NaoAutorizadoException : AuthException
{
    public NaoAutorizadoException(string api) : base($"Não tem permissão para acessar api de {api}")
    {
    }
}

public class TenantInvalidoException : AuthException
{
    public TenantInvalidoException() : base("Domínio inválido")
    {
    }
}
