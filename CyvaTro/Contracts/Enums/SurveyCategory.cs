/*
 * Two survey categories, software and customer service, with implicit values 0 and 1.
 */
namespace CyvaTro.Contracts.Enums;

public enum SurveyCategory
{
    Software,
    CustomerService
}
