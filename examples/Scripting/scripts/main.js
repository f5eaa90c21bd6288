// Imports greet.js from the include path given on the command line (no extension needed).
import { greet, sum } from "greet";

logMessage(MessageType.Information, greet("scripting host"));
globalThis.result = { total: sum([1.5, 2, 3]), from: script.pathname };
