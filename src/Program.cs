/*
 * Reads a key from the first line of a local file and builds a chat client for a hosted inference
 * endpoint. It then reads one prompt from the console, awaits a single reply and prints it with
 * the model id and token counts. The client has to exist before the request is made, and the final
 * key wait holds the window open.
 */
using Microsoft.Extensions.AI;
using OpenAI;
using System.ClientModel;


internal class Program
{
    async static Task Main(string[] args)
    {
        //Read in the credentials from the local file
        string my_credential_string;
        // Only the first line of the file is used as the key; anything after it is ignored.
        using (StreamReader sr = new StreamReader("c:\\secret.bin"))
        {
            my_credential_string = sr.ReadLine();
        }
        //convert it to the required ApiKeyCredential format
        ApiKeyCredential my_credential = new ApiKeyCredential(my_credential_string);
        //Make a service client object to get to the service
        OpenAIClientOptions my_options = new OpenAIClientOptions { Endpoint = new Uri(Environment.GetEnvironmentVariable("INFERENCE_ENDPOINT") ?? "https://models.github.ai/inference") };
        // AsIChatClient wraps the SDK chat client in the IChatClient abstraction, so the request
        // below goes through the generic GetResponseAsync.
        IChatClient my_chat_client = new OpenAIClient(my_credential, my_options)
            .GetChatClient("openai/gpt-4o-mini")
            .AsIChatClient();

        
        Console.WriteLine("Enter a prompt (e.g: Where is Amsterdam?):");
        var my_input = Console.ReadLine();

        
        // Empty input, whitespace-only input or null at end of input all fall back to the fixed
        // default prompt; any other input is sent unchanged and untrimmed.
        string my_prompt = string.IsNullOrWhiteSpace(my_input)
                               ? "Where is Benthuizen?"
                               : my_input;

        
        Console.WriteLine($"\nGetting response from a free AI Mini Model on the internet; pls wait a few seconds...\n");
                
        ChatResponse my_response = await my_chat_client.GetResponseAsync(my_prompt);
        
        
        Console.WriteLine(my_response);
        // Usage can be absent, so the null-conditional access prints an empty count instead of
        // throwing.
        Console.WriteLine(
            $"\n[[[ " +
            $"Model id: {my_response.ModelId}, " +
            $"InputTokenCount: {my_response?.Usage?.InputTokenCount}, " +
            $"OutputTokenCount: {my_response?.Usage?.OutputTokenCount} " +
            $"]]]");

        Console.ReadKey();
    }
}
