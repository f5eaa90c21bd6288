export function greet(name) {
    return "Hello, " + name;
}

export function sum(values) {
    return values.reduce((a, b) => a + b, 0);
}
