/*
 * Declares fetching pre-enrollment JSON from the server by one key, or by last name and birth
 * date.
 */
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace CyvaTro.PreEnrollment.Abstract;

public interface IPreEnrollmentDataImporter
{
    Task<JsonObject> GetDataFromServer(string key);
    Task<JsonObject> GetDataFromServer(string lastName, string dateOfBirth);
}
