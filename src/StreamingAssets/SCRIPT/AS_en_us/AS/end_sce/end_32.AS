Ending 32
end()
